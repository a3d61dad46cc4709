/*
 * Button handlers that each load a scene by build index: play 1, backToMain 0, instructions 3,
 * board 4, easy 5, medium 6, hard 7, highscore 8. quit calls Application.Quit, which has no effect
 * in the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class playscene : MonoBehaviour
{
    public void play()
    {
        SceneManager.LoadScene(1);
    }
    public void quit()
    {
        Application.Quit();
    }
    public void backToMain()
    {
        SceneManager.LoadScene(0);
    }
    public void instructions()
    {
        SceneManager.LoadScene(3);
    }
    public void board()
    {
        SceneManager.LoadScene(4);
    }

    public void highscore()
    {
        SceneManager.LoadScene(8);
    }
    public void easy()
    {
        SceneManager.LoadScene(5);
    }
    public void medium()
    {
        SceneManager.LoadScene(6);
    }
    public void hard()
    {
        SceneManager.LoadScene(7);
    }
}
