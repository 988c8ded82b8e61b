using UnityEngine;

/// <summary>
/// The player's rifle: fires pooled bullets from the muzzle and toggles the scope, which zooms the
/// main camera and holds the breath while it is up.
/// </summary>
public class GunHandle : MonoBehaviour
{
    public Transform Muzzle;
    public float ZoomFieldOfView = 25f;

    bool isAiming;
    float normalFieldOfView;

    void Awake()
    {
        if (!Muzzle)
        {
            Muzzle = transform.GetChild(0);
        }
    }

    void Update()
    {
        UiManager.Instance.FncHoldingBreath(isAiming);
    }

    /// <summary>
    /// Pool entry 0 holds the player's bullets; when the pool has none to give, no shot is fired.
    /// </summary>
    public void Shoot()
    {
        GameObject bullet = PoolingManager.Instance.FncGetPooledObject(0);

        if (bullet == null)
        {
            return;
        }

        bullet.transform.position = Muzzle.position;
        bullet.transform.rotation = Muzzle.rotation;
        bullet.SetActive(true);
    }

    /// <summary>
    /// Toggles the scope. Leaving it gives the main camera back the field of view it had.
    /// </summary>
    public void Zoom()
    {
        isAiming = !isAiming;
        UiManager.Instance.FncWeaponAim(isAiming);

        Camera mainCamera = ScManager.Instance.MainCamera.GetComponent<Camera>();

        if (isAiming)
        {
            normalFieldOfView = mainCamera.fieldOfView;
            mainCamera.fieldOfView = ZoomFieldOfView;
            UiManager.Instance.FncPlayerInhale();
        }
        else
        {
            mainCamera.fieldOfView = normalFieldOfView;
        }
    }

    public void FncZoomAdjust(float fieldOfView)
    {
        ZoomFieldOfView = fieldOfView;

        if (isAiming)
        {
            ScManager.Instance.MainCamera.GetComponent<Camera>().fieldOfView = fieldOfView;
        }
    }
}
