/*
 * Spawns a new copy of Bullet at this object's position and rotation on each left mouse click,
 * then activates it.
 */
using UnityEngine;

public class WeaponHandler : MonoBehaviour
{
    public GameObject Bullet;
    public Transform Target;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject bullet = Instantiate(Bullet, transform.position, transform.rotation);
            bullet.SetActive(true);
        }
    }
}
