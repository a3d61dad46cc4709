/*
 * Handles the owner's collisions. A touched object whose tag contains "Cap" is hidden, then
 * reported to whichever mark counters and grid managers exist in the scene; each call is skipped
 * when its reference is null. A touched object whose tag contains "mine" is hidden too.
 */
using UnityEngine;

public class disappear : MonoBehaviour
{
    public int counterDis;
    private GridManager gridManager;
    private gridmngermedium gridManagerMedium;
    private gridmngerhard gridManagerHard;
    private markMineEasy markMine;
    private markMinemedium markMineMedium;
    private markMinehard markMineHard;
    /// <summary>
    /// A scene holds one board, so only its grid manager and mark counter are found.
    /// </summary>
    private void Awake()
    {
        gridManager = FindObjectOfType<GridManager>();
        gridManagerMedium = FindObjectOfType<gridmngermedium>();
        gridManagerHard = FindObjectOfType<gridmngerhard>();
        markMine = FindObjectOfType<markMineEasy>();
        markMineMedium = FindObjectOfType<markMinemedium>();
        markMineHard = FindObjectOfType<markMinehard>();
    }
    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag.Contains("Cap"))
        {
            other.gameObject.SetActive(false);
            counterDis = 1;
            // Every touched cap reports a count of 1 before a grid manager may hide more caps
            // around it.
            markMine?.callCount(counterDis);
            markMineMedium?.callCount(counterDis);
            markMineHard?.callCount(counterDis);
            // UpdateGrid matches by object reference, so it is handed the same cap that was just
            // deactivated.
            gridManager?.UpdateGrid(other.gameObject);
            gridManagerMedium?.UpdateGrid(other.gameObject);
            gridManagerHard?.UpdateGrid(other.gameObject);
        }
        if (other.gameObject.tag.Contains("mine"))
        {
            other.gameObject.SetActive(false);
        }
    }
}
