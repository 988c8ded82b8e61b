/*
 * Drives the level-select map. It marks each level button open or locked from PlayerPrefs values
 * keyed by the active scene's name, passes presses to UiManager, and glides the overview camera to
 * the button indexed by the stored unlock count. Unity runs Awake, OnEnable and Start in that
 * order, so the button cache is filled before OnEnable reads it, and Start snaps the camera to the
 * target that OnEnable just computed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UiLevelManager : MonoBehaviour
{
    public Transform LevelButtonHolder;
    Transform[] levelButtons;

    public Transform RtsCameraTransform;
    bool canRtsCameraMove;

    Vector3 rtsCameraTargetPos;
    Vector3 prevRtsCameraPos;
    Vector3 curRtsCameraPos;

    float timerRtsCameraMoveStop;
    public float RtsCameraMoveSpeed = 3;
    public float RtsCameraMoveStopTime = 2;

    private void Awake()
    {
        levelButtons = new Transform[LevelButtonHolder.childCount];
        // Every sibling of the button holder, including the holder itself, is hidden, and then
        // only the holder is shown again.
        for (int i = 0; i < LevelButtonHolder.parent.childCount; i++)
        {
            LevelButtonHolder.parent.GetChild(i).gameObject.SetActive(false);
        }
        LevelButtonHolder.gameObject.SetActive(true);

        for (int i = 0; i < levelButtons.Length; i++)
        {
            levelButtons[i] = LevelButtonHolder.GetChild(i);
        }

        // Falls back to ScManager's overview camera when the field is empty or points at an object
        // without the RtsCamera tag.
        if (!RtsCameraTransform)
        {
            RtsCameraTransform = ScManager.Instance.RtsCamera.transform;
        }
        else if (!RtsCameraTransform.CompareTag("RtsCamera"))
        {
            RtsCameraTransform = ScManager.Instance.RtsCamera.transform;
        }
    }

    private void OnEnable()
    {
        for (int i = 0; i < levelButtons.Length; i++)
        {
            CheckLevelStatus(levelButtons[i], levelButtons[i].GetSiblingIndex());
        }
        FncMoveRtsCamera();
    }

    public void FncBtnPress(Button btn)
    {
        CheckLevelStatus(btn.transform, btn.transform.GetSiblingIndex());
        SelectLevel(btn.transform.GetSiblingIndex());
    }

    void HideAllLevelStatusImages(Transform btnTransform)
    {
        btnTransform.GetChild(0).gameObject.SetActive(false);
        btnTransform.GetChild(1).gameObject.SetActive(false);
        btnTransform.GetChild(1).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        btnTransform.GetChild(2).gameObject.SetActive(false);
    }

    /// <summary>
    /// A button is open when its index is at most the stored unlock count, which reads 0 when the
    /// key is missing; with a count of 2, buttons 0 to 2 are open and buttons 3 onward are locked.
    /// An open button shows child 0 when its per-level key is 1 and child 1 otherwise. A locked
    /// button shows children 1 and 2, fades child 1 to alpha 100, and cannot be pressed.
    /// </summary>
    void CheckLevelStatus(Transform btnTransform, int btnSiblingIndex)
    {
        if (btnSiblingIndex <= PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "TotalLevelsUnlocked"))
        {
            if (PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "LevelId" + btnSiblingIndex.ToString()) == 1)
            {
                btnTransform.GetChild(0).gameObject.SetActive(true);
                btnTransform.GetChild(1).gameObject.SetActive(false);
                btnTransform.GetChild(2).gameObject.SetActive(false);
                btnTransform.GetComponent<Button>().interactable = true;
            }
            else
            {
                btnTransform.GetChild(0).gameObject.SetActive(false);
                btnTransform.GetChild(1).gameObject.SetActive(true);
                btnTransform.GetChild(2).gameObject.SetActive(false);
                btnTransform.GetComponent<Button>().interactable = true;
            }
            btnTransform.GetChild(1).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            btnTransform.GetChild(0).gameObject.SetActive(false);
            btnTransform.GetChild(1).gameObject.SetActive(true);
            btnTransform.GetChild(1).GetComponent<Image>().color = new Color32(255, 255, 255, 100);
            btnTransform.GetChild(2).gameObject.SetActive(true);
            btnTransform.GetComponent<Button>().interactable = false;
        }
    }

    void SelectLevel(int lvlId)
    {
        UiManager.Instance.FncSelectLevel(lvlId);
    }

    void Start()
    {
        if (!RtsCameraTransform)
        {
            RtsCameraTransform = ScManager.Instance.RtsCamera.transform;
        }
        else if (!RtsCameraTransform.CompareTag("RtsCamera"))
        {
            RtsCameraTransform = ScManager.Instance.RtsCamera.transform;
        }
        
        // OnEnable already set the stop timer to RtsCameraMoveStopTime. Cutting it to 0.1 s and
        // snapping here places the camera at once on first showing, instead of gliding.
        timerRtsCameraMoveStop = 0.1f;
        InstantRtsCameraMove();
    }

    private void Update()
    {
        CustomTimer();
        MoveRtsCamera();
    }

    void MoveRtsCamera()
    {
        if (RtsCameraMoveSpeed > 0)
        {
            LerpRtsCamera();
        }
    }
    void LerpRtsCamera()
    {
        if (canRtsCameraMove == true)
        {
            prevRtsCameraPos = curRtsCameraPos;
            curRtsCameraPos = RtsCameraTransform.position;
            
            // Lerp with a factor of speed times deltaTime closes a fixed share of the remaining
            // distance each frame; speed 3 at 0.02 s closes 6 percent, so the camera eases in
            // until the stop timer ends the movement.
            RtsCameraTransform.position = Vector3.Lerp(RtsCameraTransform.position, rtsCameraTargetPos, RtsCameraMoveSpeed * Time.deltaTime);
        }
    }
    void InstantRtsCameraMove()
    {
        RtsCameraTransform.position = rtsCameraTargetPos;
    }

    public void FncMoveRtsCamera()
    {
        canRtsCameraMove = true;
        timerRtsCameraMoveStop = RtsCameraMoveStopTime;
        // The target index is the stored unlock count, clamped to the last button: with 5 buttons,
        // a count of 2 targets button 2 and a count of 5 targets button 4. The camera keeps its
        // own height, so only its horizontal position changes, and a speed of zero or less snaps
        // instead of gliding.
        if (PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "TotalLevelsUnlocked") < LevelButtonHolder.childCount)
        {
            rtsCameraTargetPos = LevelButtonHolder.GetChild(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "TotalLevelsUnlocked")).position;
        }
        else
        {
            rtsCameraTargetPos = LevelButtonHolder.GetChild(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "TotalLevelsUnlocked") - 1).position;
        }
        rtsCameraTargetPos.y = RtsCameraTransform.position.y;
        if (RtsCameraMoveSpeed <= 0)
        {
            InstantRtsCameraMove();
        }
    }

    
    void CustomTimer()
    {
        if (timerRtsCameraMoveStop > 0)
        {
            timerRtsCameraMoveStop -= Time.deltaTime;
            if (timerRtsCameraMoveStop <= 0)
            {
                timerRtsCameraMoveStop = 0;
                canRtsCameraMove = false;
            }
        }
    }
}
