/*
 * Flips a muted flag on each MutePressed call and pauses or resumes all audio through
 * AudioListener.pause to match.
 */
using UnityEngine;

public class muteBtn : MonoBehaviour
{
    private bool isMuted;

    void Start()
    {
        isMuted = false;
    }

    public void MutePressed()
    {
        isMuted = !isMuted;
        if (isMuted)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
    }
    
}
