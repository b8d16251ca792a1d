/*
 * Drives a class-selection screen: the touch handlers pick warrior or shooter, SetSelectedClass
 * updates the highlight backgrounds, and TouchStart passes the chosen class to the network restart
 * and loads the in-game loading scene.
 */
using UnityEngine;

public class SceneGstarMain : MonoBehaviour
{
    public TweenAlpha warriorSelectedBG;
    public TweenAlpha shooterSelectedBG;
    public Transform selectGuide;
    public Transform startButton;

    private int selectedClassID = (int)E_HeroClass.NONE;

    public void Start()
    {
        Sound.Instance.PlayBGM(CONSTANTS.SOUND_BGM, 0, true, false, true);
        MainManager.Instance.GetCommonGUIControl().CameraMainFixed(true, Define.CameraZoomType.INTRO);
    }

    public void SetSelectedClass(int classID)
    {
        // The first choice hides the selection guide and moves the start button into view; later
        // choices leave both where they are.
        if (selectedClassID == (int)E_HeroClass.NONE)
        {
            selectGuide.localPosition = InGameUIControl.UI_HIDE_POS;
            startButton.localPosition = new Vector3(70f, -134f, 0f);
        }

        // Picking the class already chosen does nothing, so its fade is not restarted; the other
        // background is cut to zero alpha at once.
        if (selectedClassID != classID)
        {
            selectedClassID = classID;
            if (classID == (int)E_HeroClass.WARRIOR)
            {

                warriorSelectedBG.enabled = true;
                warriorSelectedBG.Reset();
                warriorSelectedBG.Play();
                shooterSelectedBG.enabled = false;
                shooterSelectedBG.alpha = 0f;
            }
            else if (classID == (int)E_HeroClass.SHOOTER)
            {
                shooterSelectedBG.enabled = true;
                shooterSelectedBG.Reset();
                shooterSelectedBG.Play();
                warriorSelectedBG.enabled = false;
                warriorSelectedBG.alpha = 0f;
            }
        }
    }

    public void TouchWarrior(GameObject sender)
    {
        SetSelectedClass((int)E_HeroClass.WARRIOR);
    }

    public void TouchShooter(GameObject sender)
    {
        SetSelectedClass((int)E_HeroClass.SHOOTER);
    }

    public void TouchStart()
    {
        // If no class was chosen, selectedClassID is still NONE when it is passed on here.
        MainManager.Instance.clientOnly = false;
        Network.Instance.Restart(false, false, selectedClassID);
        MainManager.Instance.ChangeScene(CONSTANTS.SCENE_LOADING_INGAME);
    }
}
