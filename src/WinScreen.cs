using UnityEngine;

/// <summary>
/// Level won: shows the two counts of the level.
/// </summary>
public class WinScreen : MonoBehaviour {

    public Num m_HelpNum;
    public Num m_Num;

    public void SetHelpNum( int hc , int c ) {
        m_HelpNum.SetText2( hc.ToString() );
        m_Num.SetText2( c.ToString() );
    }
}
