/*
 * Drives the in-game HUD: the pause, buy, win, game-over and completion panels, the tool-button
 * highlights and the hand hint prompts. Each panel method toggles the shared dim mask and sets
 * GameData.State to 1 (playing), 2 (paused) or 3 (ended). The buy screen leaves State unchanged
 * once it is 3, so closing it cannot resume a finished round. Win and game-over both append the
 * round's score to GameData.E and increment GameData.O, which GameData.GetData later reports and
 * clears. The tool buttons share SetButtonSelect, which clears every highlight before a button
 * toggles its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScreen : MonoBehaviour {

    public Button m_Pause;
    public Image m_Mask;
    public GameObject m_BtnSound;
    public Button m_Lightning;
    public Button m_Clip;
    public Button m_Fast;
    public Button m_Hinder;
    public Button m_ClearHinder;

    public Image m_ImageLighting;
    public Image m_ImageClearHinder;
    public Image m_ImageHinder;
    public Image m_ImageFast;
    public Image m_ImageClip;

    public Image m_MaskLighting;
    public Image m_MaskClearHinder;
    public Image m_MaskHinder;
    public Image m_MaskFast;
    public Image m_MaskClip;

    public Num m_LuBi;
    public Image m_Hand;
    public Button m_HandClick;

    public Image m_CZTS;
    public Image m_JZTS;

    public GameObject m_OverScreen;
    public GameObject m_BuyScreen;
    public GameObject m_WinScreen;
    public GameObject m_PauseScreen2;
    public GameObject m_TongScreen;
    public GameObject m_ADAndIAP;
    /// <summary>
    /// Clip, Hinder and ClearHinder reset one another's flags, so at most one of those three is on.
    /// Lightning is toggled on its own and is not reset by the others.
    /// </summary>
    private bool lightning = false, clip = false, fast = false, hinder = false, clearHinder = false;
    /// <summary>
    /// IsClickTrue sets this 3 seconds after a hand hint appears, and HideHand does nothing until
    /// then.
    /// </summary>
    private bool isClick = false;

    void Start() {
        m_CZTS.enabled = false;
        m_JZTS.enabled = false;

        m_Mask.enabled = false;
        m_MaskFast.enabled = false;
        m_ImageFast.enabled = false;

        SetButtonSelect();

        // B empty means no round has stamped a start time yet; it is written in the same format
        // GameData.GetData parses.
        if (GameData.B == string.Empty) {
            GameData.B = System.DateTime.Now.ToString("u").Replace("Z", string.Empty);

            if (GameData.Level <= 3){
                GameData.IsUseCZ = 0;
                GameData.IsUseClip = 1;
            }
        }

        GameData.score = 0;

        Invoke("MinusGold", 0.01f);

        GameData.State = 1;
    }

    /// <summary>
    /// Only refreshes the gold label through m_LuBi and writes the current gold to PlayerPrefs;
    /// nothing is subtracted.
    /// </summary>
    public void MinusGold() {
        m_LuBi.SetText2( GameData.gold.ToString() );

        PlayerPrefs.SetInt( "Gold" , GameData.gold );
        PlayerPrefs.Save();
    }

    public void ShowPause() {
        m_PauseScreen2.SetActive( true );
        m_Mask.enabled = true;

        GameData.State = 2;
    }

    public void HidePause() {
        m_PauseScreen2.SetActive( false );
        this.m_Mask.enabled = false;

        GameData.State = 1;
    }

    /// <summary>
    /// The reward is hc - c, credited as gold and stored as the score. For example, hc 8 and c 3
    /// adds 5 gold and sets score to 5, while c above hc passes a negative amount to AddGold.
    /// </summary>
    public void ShowWinScreen(int hc,int c) {

        // Past level 60 the completion panel replaces the win panel, but the WinScreen component
        // on the hidden win panel still receives the counts below.
        if (GameData.Level > 60) {
            m_TongScreen.SetActive(true);
            m_WinScreen.SetActive(false);
        }
        else
        {
            m_WinScreen.SetActive(true);
        }
        
        WinScreen w = m_WinScreen.GetComponent<WinScreen>();
        w.SetHelpNum(  hc , c);

        GameData.AddGold( hc - c );
        GameData.score = hc - c;
        // This passes the level rather than the score, so maxScore tracks the highest level won.
        GameData.SetMaxScore( GameData.Level );
        Umeng.GA.Bonus( (hc-c) , Umeng.GA.BonusSource.过关奖励 );

        MinusGold();

        m_Mask.enabled = true;

        Invoke("ShowMask",0.001f);

        // State 3 marks the round as ended; ShowBuyScreen and HideBuyScreen leave it in place.
        GameData.State = 3;

        // The score goes to the leaderboard only on iPhone, and the callback UpDataScore takes no
        // action on the result.
        if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
            Social.ReportScore( GameData.maxScore , "ChickbabyLevel" , UpDataScore );
        }

        if (GameData.E == string.Empty) {
            GameData.E = GameData.score.ToString();
        }
        else {
            GameData.E = GameData.E + "~" + GameData.score.ToString();
        }

        GameData.O++;
    }

    /// <summary>
    /// Closing the completion panel sends progress back to level 1, saves it and returns to
    /// BeginScene.
    /// </summary>
    public void HideTong() {
        m_TongScreen.SetActive(false);
        GameData.Level = 1;
        PlayerPrefs.SetInt("Level" , GameData.Level );
        PlayerPrefs.Save();
        Application.LoadLevel("BeginScene");
    }

    private void ShowMask() {
        this.m_Mask.enabled = true;
    }

    public void ShowOverScreen(int i = 0,bool isShowAD = true) {
        Umeng.GA.FailLevel( "level" + GameData.Level );

        if ( isShowAD ) {
        }

        m_OverScreen.SetActive( true );
        m_Mask.enabled = true;
        OverScreen overScreen = m_OverScreen.GetComponent<OverScreen>();
        overScreen.init( i );

        GameData.State = 3;

        if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
            Social.ReportScore( GameData.maxScore , "ChickbabyLevel" , UpDataScore );
        }
        if (GameData.E == string.Empty) {
            GameData.E = GameData.score.ToString();
        }
        else {
            GameData.E = GameData.E + "~" + GameData.score.ToString();
        }

        GameData.O++;
    }

    private void ShowAD() {
    }

    public void ShowBuyScreen() {
        this.m_Mask.enabled = true;
        this.m_BuyScreen.SetActive( true );
        // Opening the buy screen over a finished round keeps State 3; otherwise it counts as
        // paused.
        if ( GameData.State != 3 ) {
            GameData.State = 2;
        }
    }

    public void HideBuyScreen() {
        this.m_Mask.enabled = false;
        this.m_BuyScreen.SetActive( false );
        if ( GameData.State != 3 ) {
            GameData.State = 1;
        }
        MinusGold();
    }

    private void UpDataScore(bool success) {
        if ( success ) {

        }
    }

    /// <summary>
    /// Drops the other two exclusive tools, clears every highlight, then flips its own flag. The
    /// highlight is redrawn only when turning on, so a second press deselects. For example, with
    /// Clip on, pressing this clears clip and turns clearHinder on with its highlight.
    /// </summary>
    public void ClearHinder() {

        if ( hinder == true ) {
            hinder = false;
        }
        if ( clip == true ) {
            clip = false;
        }

        SetButtonSelect();

        clearHinder = !clearHinder;

        if ( clearHinder == true ) {
            this.m_MaskClearHinder.enabled = true;
            this.m_ImageClearHinder.enabled = true;
        }
    }

    public void Hinder() {
        if ( clearHinder == true ) {
            clearHinder = false;
        }
        if ( clip == true ) {
            clip = false;
        }

        SetButtonSelect();

        hinder = !hinder;

        if ( hinder == true ) {
            this.m_MaskHinder.enabled = true;
            this.m_ImageHinder.enabled = true;
        }
    }

    public void Clip() {

        if ( clearHinder == true ) {
            clearHinder = false;
        }
        if ( hinder == true ) {
            hinder = false;
        }

        SetButtonSelect();

        clip = !clip;

        if ( clip == true ) {
            this.m_MaskClip.enabled = true;
            this.m_ImageClip.enabled = true;
        }
    }

    /// <summary>
    /// Only shows the indicator and locks the button; it stays locked until OverFast reverses both.
    /// </summary>
    public void Fast() {
        m_ImageFast.enabled = true;
        m_Fast.interactable = false;
    }

    public void OverFast() {
        m_ImageFast.enabled = false;
        m_Fast.interactable = true;
    }

    /// <summary>
    /// SetButtonSelect also hides the other tools' highlights here, but their flags keep their
    /// values.
    /// </summary>
    public void Lightning() {
        SetButtonSelect();

        lightning = !lightning;

        if ( lightning == true ) {
            this.m_MaskLighting.enabled = true;
            this.m_ImageLighting.enabled = true;
        }
    }

    private void SetButtonSelect() {
        this.m_ImageLighting.enabled = false;
        this.m_ImageClearHinder.enabled = false;
        this.m_ImageHinder.enabled = false;
        this.m_ImageClip.enabled = false;

        this.m_MaskLighting.enabled = false;
        this.m_MaskClearHinder.enabled = false;
        this.m_MaskHinder.enabled = false;
        this.m_MaskClip.enabled = false;
    }

    /// <summary>
    /// Pauses play (State 2), shows the mask, the hit area and this hint image, and places the hand
    /// at (-260, -520) before animating it toward vec3. ShowUseClip does the same from (260, -520).
    /// </summary>
    public void ShowUseCZ(Vector3 vec3) {
        GameData.State = 2;
        this.m_Mask.enabled = true;
        m_HandClick.gameObject.SetActive( true );
        this.m_CZTS.enabled = true;

        Vector3 vec = new Vector3( -260 , -520 , 0 );
        this.m_Hand.transform.position = vec;
        Hand h = this.m_Hand.GetComponent<Hand>();
        h.HandClickMove( vec3 );

        Invoke("IsClickTrue",3f);
    }

    public void ShowUseClip(Vector3 vec3) {
        GameData.State = 2;
        this.m_Mask.enabled = true;
        m_HandClick.gameObject.SetActive( true );
        this.m_JZTS.enabled = true;

        Vector3 vec = new Vector3( 260 , -520 , 0 );
        this.m_Hand.transform.position = vec;
        Hand h = this.m_Hand.GetComponent<Hand>();
        h.HandClickMove( vec3 );

        Invoke( "IsClickTrue" , 3f );
    }

    /// <summary>
    /// Ignored until the 3-second Invoke has set isClick; the first call after that resets the
    /// flag, resumes play and hides the hint.
    /// </summary>
    public void HideHand() {

        if ( isClick == true ) {
            isClick = false;
            GameData.State = 1;

            this.m_Mask.enabled = false;
            m_HandClick.gameObject.SetActive( false );
            this.m_Hand.gameObject.SetActive( false );
            this.m_CZTS.enabled = false;
            this.m_JZTS.enabled = false;
        }
    }

    private void IsClickTrue() {
        isClick = true;
    }

    /// <summary>
    /// BeginScene.IsPlay is read before it is flipped, so while it is true the sound stops and the
    /// flag becomes false.
    /// </summary>
    public void PlaySound() {
        Audio audio = FindObjectOfType<Audio>();
        if(BeginScene.IsPlay){
            audio.StopSound();
        }else{
            audio.PlaySound();
        }
        BeginScene.IsPlay = !BeginScene.IsPlay;
    }
}
