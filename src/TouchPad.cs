/*
 * Turns drag gestures on this UI element into player aim on mobile. OnDrag stores the latest
 * pointer delta. Update forwards it once to the FPSController, scaled by TouchSensMult, then
 * clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchPad : MonoBehaviour, IDragHandler
{
	private FPSController fpsMotor;
	private Vector2 dragDelta;

	public float TouchSensMult = 0.05f;

	void Start()
	{
		fpsMotor = ScManager.Instance.Player.GetComponent<FPSController>();
	}

	void Update()
	{
		if (ScManager.Instance.IsMobile)
		{
			var dragVec = Vector2.zero;
			dragVec = dragDelta;
			fpsMotor.Aim(new Vector2(dragVec.x, dragVec.y) * TouchSensMult);
			// Clearing means a finger held still produces no further aim.
			dragDelta = new Vector2(0f, 0f);
		}
	}

	public void OnDrag(PointerEventData data)
	{
		dragDelta = data.delta;
	}
}
