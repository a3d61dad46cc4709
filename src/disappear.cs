using UnityEngine;

public class disappear : MonoBehaviour
{
    public int counterDis;
    private GridManager gridManager;
    private void Awake()
    {
        gridManager = FindObjectOfType<GridManager>();
    }
    void OnCollisionEnter(Collision other)
    {

        // Any tag containing "Cap" counts. The cap is hidden before UpdateGrid, which still finds
        // it by reference.
        if (other.gameObject.tag.Contains("Cap"))
        {
            other.gameObject.SetActive(false);
            // Never reset in this class.
            counterDis = 1;
            gridManager.UpdateGrid(other.gameObject);
        }
        // Checked independently, so a tag containing both words triggers both branches.
        if (other.gameObject.tag.Contains("mine"))
        {
            other.gameObject.SetActive(false);
        }
    }
}
