/*
 * Places marker cubes around the player with numeric keypad keys, removes them with a left click
 * and loads scene 4 when exactly 40 markers are placed. num counts markers currently placed.
 * counter sums the cap counts passed to callCount and chaincapCount and is only written to the
 * log. Every frame begins by finding the Player-tagged object, which must be present.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class markMinehard : MonoBehaviour
{
    /// <summary>
    /// Marker prefab, cloned as a child of this object.
    /// </summary>
    public GameObject Cube;
    private Vector3 charPos;
    private Vector3 minePos;
    private int num = 0;
    private int counter = 0;

    /// <summary>
    /// Counts a single cap only when the argument equals 1; other values leave counter unchanged.
    /// </summary>
    public void callCount(int countcap)
    {
        if (countcap == 1)
        {
            counter++;
        }
    }
    /// <summary>
    /// Adds the full chain count; for example, 8 raises counter by 8.
    /// </summary>
    public void chaincapCount(int countchaincap)
    {
        counter += countchaincap;
    }


    void Update()
    {
        charPos = GameObject.FindGameObjectWithTag("Player").transform.position;
        // Keys follow the keypad layout around the player: top row 7, 8, 9 at z + 1, bottom row 1,
        // 2, 3 at z - 1, left column at x - 1 and right column at x + 1, with y kept. Key 5 has no
        // handler. Example: at (2, 1, 0), key 9 marks (3, 1, 1).
        if (Input.GetKeyDown("[1]"))
        {
            num++;
            minePos.x = charPos.x - 1;
            minePos.y = charPos.y;
            minePos.z = charPos.z - 1;
            GameObject mark = Instantiate(Cube, transform);
            mark.transform.position = minePos;
        }

        if (Input.GetKeyDown("[2]"))
        {
            num++;
            minePos.x = charPos.x;
            minePos.y = charPos.y;
            minePos.z = charPos.z - 1;
            GameObject mark = Instantiate(Cube, transform);
            mark.transform.position = minePos;
        }
        if (Input.GetKeyDown("[3]"))
        {
            num++;
            minePos.x = charPos.x + 1;
            minePos.y = charPos.y;
            minePos.z = charPos.z - 1;
            GameObject mark = Instantiate(Cube, transform);
            mark.transform.position = minePos;
        }

        if (Input.GetKeyDown("[4]"))
        {
            num++;
            minePos.x = charPos.x - 1;
            minePos.y = charPos.y;
            minePos.z = charPos.z;
            GameObject mark = Instantiate(Cube, transform);
            mark.transform.position = minePos;
        }

        if (Input.GetKeyDown("[6]"))
        {
            num++;
            minePos.x = charPos.x + 1;
            minePos.y = charPos.y;
            minePos.z = charPos.z;
            GameObject mark = Instantiate(Cube, transform);
            mark.transform.position = minePos;
        }

        if (Input.GetKeyDown("[7]"))
        {
            num++;
            minePos.x = charPos.x - 1;
            minePos.y = charPos.y;
            minePos.z = charPos.z + 1;
            GameObject mark = Instantiate(Cube, transform);
            mark.transform.position = minePos;
        }

        if (Input.GetKeyDown("[8]"))
        {
            num++;
            minePos.x = charPos.x;
            minePos.y = charPos.y;
            minePos.z = charPos.z + 1;
            GameObject mark = Instantiate(Cube, transform);
            mark.transform.position = minePos;
        }

        if (Input.GetKeyDown("[9]"))
        {
            num++;
            minePos.x = charPos.x + 1;
            minePos.y = charPos.y;
            minePos.z = charPos.z + 1;
            GameObject mark = Instantiate(Cube, transform);
            mark.transform.position = minePos;
        }

        // The ray runs from the cursor up to 100 units. A hit on an object tagged mark destroys it
        // and lowers num by one.
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100))
            {
                if (hit.transform.gameObject != null && hit.transform.tag == "mark")
                {
                    num--;
                    Destroy(hit.transform.gameObject);
                }
            }
        }
        Debug.Log("minecount " + num);
        Debug.Log("capcount " + counter);
        // The check is exact equality once per frame, so the scene loads when 40 markers are down;
        // the easy and medium versions use 10 and 20.
        if (num == 40)
        {
            SceneManager.LoadScene(4);
        }
    }
}
