/// <summary>
/// Event delegate shape that takes a sender object and plain EventArgs and returns nothing.
/// </summary>
public delegate void OnPostSucceededEventHandler(object source, System.EventArgs args);
