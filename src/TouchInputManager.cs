/*
 * Turns on-screen button state into two smoothed axes. UI code reports each button's pressed
 * state, target value and sensitivity. Update moves the current values toward their targets while
 * Fire1 is held, and back to zero otherwise. GetAxis returns the values by name.
 */
using UnityEngine;

public class TouchInputManager : MonoBehaviour
{
    bool isRace;
    bool isReverse;
    bool isSteerRight;
    bool isSteerLeft;

    float horizontalAxisPosFinalValue;
    float horizontalAxisNegFinalValue;
    float verticalAxisPositiveFinalValue;
    float verticalAxisNegativeFinalValue;

    float horizontalAxisCurrentValue;
    float verticalAxisCurrentValue;

    float sensitivityX;
    float sensitivityY;

    string axisName;

    private void Update()
    {
        // Race wins over reverse, and right wins over left, when both flags are set. Each frame
        // moves at most sensitivity times deltaTime, so sensitivity 3 at 0.02 s steps 0.06 and
        // needs about 17 frames to go from 0 to 1.
        if (Input.GetButton("Fire1"))
        {
            if (isRace)
            {
                verticalAxisCurrentValue = Mathf.MoveTowards(verticalAxisCurrentValue, verticalAxisPositiveFinalValue, sensitivityY * Time.deltaTime);
            }
            else if (isReverse)
            {
                verticalAxisCurrentValue = Mathf.MoveTowards(verticalAxisCurrentValue, verticalAxisNegativeFinalValue, sensitivityY * Time.deltaTime);
            }
            else
            {
                verticalAxisCurrentValue = Mathf.MoveTowards(verticalAxisCurrentValue, 0, sensitivityY * Time.deltaTime);
            }

            if (isSteerRight)
            {
                horizontalAxisCurrentValue = Mathf.MoveTowards(horizontalAxisCurrentValue, horizontalAxisPosFinalValue, sensitivityX * Time.deltaTime);
            }
            else if (isSteerLeft)
            {
                horizontalAxisCurrentValue = Mathf.MoveTowards(horizontalAxisCurrentValue, horizontalAxisNegFinalValue, sensitivityX * Time.deltaTime);
            }
            else
            {
                horizontalAxisCurrentValue = Mathf.MoveTowards(horizontalAxisCurrentValue, 0, sensitivityX * Time.deltaTime);
            }
        }
        else
        {
            // Without Fire1, both axes return toward zero at the same rate, whatever the button
            // flags say.
            horizontalAxisCurrentValue = Mathf.MoveTowards(horizontalAxisCurrentValue, 0, sensitivityX * Time.deltaTime);
            verticalAxisCurrentValue = Mathf.MoveTowards(verticalAxisCurrentValue, 0, sensitivityY * Time.deltaTime);
        }
    }

    public void FncRace(bool _pointerOver, float _axisValue, float _sensitivity, string _axisName)
    {
        isRace = _pointerOver;
        verticalAxisPositiveFinalValue = _axisValue;
        // Race and reverse share sensitivityY, and the two steering calls share sensitivityX, so
        // the latest call sets the rate for both directions.
        sensitivityY = _sensitivity;
        axisName = _axisName;
    }

    public void FncReverse(bool _pointerOver, float _axisValue, float _sensitivity, string _axisName)
    {
        isReverse = _pointerOver;
        verticalAxisNegativeFinalValue = _axisValue;
        sensitivityY = _sensitivity;
        axisName = _axisName;
    }

    public void FncSteerRight(bool _pointerOver, float _axisValue, float _sensitivity, string _axisName)
    {
        isSteerRight = _pointerOver;
        horizontalAxisPosFinalValue = _axisValue;
        sensitivityX = _sensitivity;
        axisName = _axisName;
    }

    public void FncSteerLeft(bool _pointerOver, float _axisValue, float _sensitivity, string _axisName)
    {
        isSteerLeft = _pointerOver;
        horizontalAxisNegFinalValue = _axisValue;
        sensitivityX = _sensitivity;
        axisName = _axisName;
    }

    /// <summary>
    /// Only "Horizontal" and "Vertical" are recognised; any other name yields 0.
    /// </summary>
    public float GetAxis(string _axisName)
    {
        if (_axisName == "Horizontal")
        {
            return horizontalAxisCurrentValue;
        }
        else if (_axisName == "Vertical")
        {
            return verticalAxisCurrentValue;
        }

        return 0;
    }
}
