/*
 * Touching an object tagged exactly "mine" unpauses audio and loads the scene at build index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "mine")
        {
            AudioListener.pause = false;
            SceneManager.LoadScene(2);
        }
    }
}
