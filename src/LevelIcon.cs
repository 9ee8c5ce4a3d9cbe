/*
 * Level-selection button. SetLock and SetUnLock show the level number with or without the lock
 * overlay, and SetUnLock also lights the first starCount star images. Clicking an unlocked icon
 * stores the level as current and as the progress for the active mode, then starts loading the
 * in-game scene. level and starCount must be set before SetLock or SetUnLock, as LevelSelect does.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class LevelIcon : MonoBehaviour
{
    public Text levelText;
    public Text levelText2;
    public GameObject lockimage;
    public Image[] stars;
    public Image star;
    public int level;
    public int starCount;
    public bool islock;
    public Sprite openBg;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    public void SetLock()
    {
        islock = true;
        lockimage.gameObject.SetActive(true);
        // Scaling to zero hides the star while leaving it active.
        star.transform.localScale = Vector3.zero;
        levelText.enabled = true;
        levelText.text = "" + level;
        levelText2.enabled = true;
        levelText2.text = "" + level;
    }
    public void SetUnLock()
    {
        islock = false;
        lockimage.gameObject.SetActive(false);
        star.transform.localScale = Vector3.one;
        levelText.enabled = true;
        levelText.text = "" + level;
        levelText2.enabled = true;
        levelText2.text = "" + level;

        // With 3 star images and starCount 2, the first two turn white. The third gets dark grey
        // with alpha 0 and so is invisible.
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < starCount)
            {
                stars[i].color = Color.white;
            }
            else
            {
                stars[i].color = new Color(0.3f, 0.3f, 0.3f, 0.0f);
            }
        }
    }


    public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");
        // A locked icon only plays the click sound.
        if (islock == false)
        {
            Main.Sington().GetUserData().nowlevel = level;
            // The mode decides whether school or profession progress records this level.
            if (ModeInfo.GetSington().IsInSchoolBusMode)
                Main.Sington().GetUserData().schoolLevel = level;
            else
                Main.Sington().GetUserData().professionLevel = level;
            Loading.LoadIngameScene();
            // The background swap happens after the scene load has been requested.
            if (openBg != null)
            {
                gameObject.GetComponent<Image>().sprite = openBg;
                levelText.gameObject.SetActive(false);
            }
            AnalyticsEvent.LogEvent("PlayLevel", "Level" + level, "money", 0);

        }
    }
}
