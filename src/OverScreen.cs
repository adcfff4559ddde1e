using UnityEngine;

/// <summary>
/// Level lost: shows one of its tips.
/// </summary>
public class OverScreen : MonoBehaviour {

    public GameObject[] m_Tips;

    public void init( int i ) {
        for ( int j = 0 ; j < m_Tips.Length ; j++ ) {
            m_Tips[j].SetActive( j == i );
        }
    }
}
