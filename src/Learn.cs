/*
 * Steps through a sequence of full-screen images chosen to fit the screen's aspect ratio, then
 * loads the Game scene. Start picks the 960 set of images and background for a height-to-width
 * ratio of 1.5, and the 1136 set otherwise. Each ChageImage call loads the next numbered texture
 * from Resources.
 */
using UnityEngine;

public class Learn : MonoBehaviour {

    public UnityEngine.UI.Image m_BJ960;
    public UnityEngine.UI.Image m_BJ1136;
    public UnityEngine.UI.Image m_ZY960;
    public UnityEngine.UI.Image m_ZY1136;
    private UnityEngine.UI.Image image;

    private string path = "1136/zy";
    private int index = 1;

	void Start () {
        index = 1;

        float aspect = (float)Camera.main.pixelHeight / Camera.main.pixelWidth;

        m_BJ960.gameObject.SetActive(false);
        image = m_ZY1136;

        // A 960x640 screen gives 1.5 and uses "960/zy", while 1136x640 gives about 1.775,
        // formatted as "1.8", and keeps "1136/zy".
        if (aspect.ToString("0.0") == "1.5")
        {
            path = "960/zy";
            m_BJ1136.gameObject.SetActive(false);
            m_BJ960.gameObject.SetActive(true);
            image = m_ZY960;
        }
	}
	
	
    public void ChageImage() {
        index++;

        // Thirteen calls in total: index runs from 2 to 12 for images, and the next call loads the
        // Game scene.
        if ( index > 12 ) {
            Application.LoadLevel( "Game" );
            return;
        }

        // For example, index 2 on the 1136 set loads "1136/zy2".
        string s = path + index;
        Texture2D texture = Resources.Load( s ) as Texture2D;

        image.sprite = Sprite.Create( texture , new Rect( 0 , 0 , texture.width , texture.height ) , new Vector2( 0.5f , 0.5f ) );
    }
}
