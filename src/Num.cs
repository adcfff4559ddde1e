using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number as text.
/// </summary>
public class Num : MonoBehaviour {

    public Text m_Text;

    public void SetText2( string s ) {
        m_Text.text = s;
    }
}
