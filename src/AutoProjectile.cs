/*
 * Sets the inherited motion from hSpeed, vSpeed and grivaty on each enable, then after delay
 * seconds starts calling MoveUpdate(1f) every frame.
 */
using UnityEngine;

public class AutoProjectile : MoveObject2D
{
    public float delay;

    //h is horizontal, v is vertical
    public float hSpeed = 80;
    public float vSpeed = 300;
    public float grivaty = -1280;

    void OnEnable()
    {
        ResetProjectile();
    }

    public void ResetProjectile()
    {
        SetMotion(hSpeed, vSpeed, grivaty);

        // Clearing toStart and cancelling any pending ToStart freezes the object until the new
        // delay runs out, so a reset mid-flight restarts the wait.
        toStart = false;
        if (IsInvoking("ToStart"))
        {
            CancelInvoke("ToStart");
        }
        Invoke("ToStart", delay);
    }

    bool toStart;
    void ToStart() 
    {
        toStart = true;
    }

    void Update()
    {
        if (toStart)
        {
            MoveUpdate(1f);
        }
    }
}
