/*
 * Lets the player drop marker cubes on the eight cells around the player with the numeric keypad
 * and remove them by clicking. Scene 4 loads once exactly 10 markers are down. num tracks placed
 * markers, while counter totals cap counts reported through callCount and chaincapCount and is
 * only logged. Update looks up the Player-tagged object every frame, so one must exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class markMineEasy : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned for each marker, as a child of this object.
    /// </summary>
    public GameObject Cube;
    Vector3 charPos;
    Vector3 minePos;
    int num = 0;
    int counter = 0;
    /// <summary>
    /// Adds one only when countcap is exactly 1; any other value, including 0, is ignored.
    /// </summary>
    public void callCount(int countcap)
    {
        if (countcap == 1)
        {
            counter++;
        }
    }
    /// <summary>
    /// Adds the whole count, so a report of 5 raises counter by 5.
    /// </summary>
    public void chaincapCount(int countchaincap)
    {
        counter = counter + countchaincap;
    }

    void Update()
    {
        charPos = GameObject.FindGameObjectWithTag("Player").transform.position;
        // Keypad keys map to offsets in the x-z plane laid out like the keypad: 7, 8 and 9 are +z;
        // 1, 2 and 3 are -z; 1, 4 and 7 are -x; 3, 6 and 9 are +x. Key 5 places nothing. Example:
        // a player at (4, 1, -3) pressing key 1 gets a marker at (3, 1, -4).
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
            minePos.x = charPos.x ;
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
            minePos.z = charPos.z ;
            GameObject mark = Instantiate(Cube, transform);
            mark.transform.position = minePos;
        }

        if (Input.GetKeyDown("[6]"))
        {
            num++;
            minePos.x = charPos.x + 1;
            minePos.y = charPos.y;
            minePos.z = charPos.z ;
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
            minePos.x = charPos.x ;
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

        // A left click casts a ray from the mouse for up to 100 units. Only an object tagged mark
        // is destroyed, and num drops by one for each marker removed.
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
        // This is an exact equality, tested once per frame after all input. The threshold here is
        // 10, while the medium and hard versions use 20 and 40.
        if (num == 10)
        {
            SceneManager.LoadScene(4);
        }
    }
}
