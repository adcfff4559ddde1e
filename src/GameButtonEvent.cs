/*
 * Runs the game scene's pause, resume, restart and scene-change buttons, and may fetch and show an
 * ad image once. Awake records whether the network was reachable and hides the mask. It starts the
 * download coroutine only when no ad has been shown yet, the level is at least 10 and no texture
 * is cached in GameData. The coroutine caches the texture and calls ShowAD, which sets
 * GameData.IsShowADFormBegin so later scenes skip both steps. Pausing and resuming switch
 * Time.timeScale between 0 and 1 and GameData.State between 2 and 1.
 */
using UnityEngine;
using System.Collections;

public class GameButtonEvent : ButtonEvent {

    public UnityEngine.UI.Image m_Mask;
    public GameObject m_PauseScreen;
    public UnityEngine.UI.Image m_ADImage;

    public string textureUrl = "http://203.0.113.10/Download/chickenbaby/ad.png";
    /// <summary>
    /// Captured once in Awake; ShowAD returns early when this is false.
    /// </summary>
    private bool isInternet = true;

    void Awake() {

        if (Application.internetReachability == NetworkReachability.NotReachable) {
            isInternet = false;
        }

        m_Mask.enabled = false;

        if (!GameData.IsShowADFormBegin && 
            GameData.Level >= 10 && 
            GameData.ADTexture == null
            ) {
            StartCoroutine(IGetTexture());
        }
    }

    IEnumerator IGetTexture() {

        WWW www = new WWW(textureUrl);

        yield return www;
        if (www.error != null) {
            yield return null;
        }

        if (www.error == null){
            // Storing the texture in the static GameData field keeps it across scene loads, and
            // Awake's null check then stops another download.
            GameData.ADTexture = www.texture;
            ShowAD();
        }
    }

    public void ResetGame() {
        m_PauseScreen.SetActive(false);
        m_Mask.enabled = false;
        // Time.timeScale is global, so it is set back to 1 before loading; a paused value of 0
        // would otherwise carry into the next scene.
        Time.timeScale = 1;
        Application.LoadLevel("Game");
    }

    public void ResetGameFrom1() {
        GameData.Level = 1;
        m_PauseScreen.SetActive(false);
        m_Mask.enabled = false;
        Time.timeScale = 1;
    }

    public void ResumeGame() {
        m_PauseScreen.SetActive(false);
        m_Mask.enabled = false;
        Time.timeScale = 1;
        GameData.State = 1;
    }

    public void PauseGame() {
        m_PauseScreen.SetActive(true);
        m_Mask.enabled = true;
        Time.timeScale = 0;
        GameData.State = 2;
    }

    public void BackHome() {
        Time.timeScale = 1;
        Application.LoadLevel("BeginScene");
    }

    private void ShowAD() {

        if ( !isInternet ) {
            return;
        }

        if (GameData.IsShowADFormBegin) {
            return;
        }

        if (GameData.ADTexture != null) {

            m_ADImage.gameObject.SetActive( true );
            Texture2D tex = GameData.ADTexture;
            m_ADImage.sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            // Setting this flag first blocks later downloads and displays.
            GameData.IsShowADFormBegin = true;
        }
    }

    public void HideAD() {
        m_ADImage.gameObject.SetActive( false );
    }

    public void ToUrl() {
        GameData.M++;
    }

    public void RePlayLearn2() {
        Time.timeScale = 1;
        Application.LoadLevel("NewLearn");
    }
}
