/*
 * Builds a minesweeper-style board at start, then hides groups of covers when a cover over an
 * empty cell is handled. GenerateGrid picks 20 mine cells and counts each other cell's mined
 * neighbours. It places a tile matching that count, records zero-count cells in locatons and lays
 * a Cap object over every cell in grid. UpdateGrid receives one of those caps. If the cap's cell
 * is listed in locatons, it deactivates the surrounding caps and reports how many it hid to the
 * markMinemedium found in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class gridmngermedium : MonoBehaviour
{
    /// <summary>
    /// Cell index i maps to row i / rows and column i % cols, which is a row-major layout when rows
    /// equals cols. rows is also the stride used to reach the cells above and below.
    /// </summary>
    [SerializeField] private int rows = 10;
    [SerializeField] private int cols = 10;
    [SerializeField] private float tileSize = 1f;
    /// <summary>
    /// Caps indexed [row, col]. The array is fixed at 10 by 10, so rows or cols above 10 would
    /// index outside it.
    /// </summary>
    public GameObject[,] grid = new GameObject[10, 10];
    /// <summary>
    /// Holds the indices of tiles with no adjacent mines, filled from slot 0 in tile order. Unused
    /// slots hold -1.
    /// </summary>
    public int[] locatons = new int[100];
    /// <summary>
    /// Holds the last cap passed to UpdateGrid; it is only assigned there.
    /// </summary>
    public GameObject grid1;
    /// <summary>
    /// Found in Awake, which Unity runs before Start. A markMinemedium must be in the scene at that
    /// point, because UpdateGrid calls it without a null check.
    /// </summary>
    private markMinemedium markMine;
    /// <summary>
    /// Reset to 0 on every pass of UpdateGrid's loop. After the call it is nonzero only if the
    /// matched cell was the last index.
    /// </summary>
    public int countcapsChain;
    
    void Start()
    {
       
        
        GenerateGrid();
       
        
        

    }
    void Awake()
    {
        markMine = FindObjectOfType<markMinemedium>();
    }
   
    void GenerateGrid()
    {
        // With the default 10 by 10 board, totalTiles is 100 and indices run from 0 to 99.
        int totalTiles = rows * cols;
        int counter = 0;
        // Unused slots of locatons hold -1, which matches no cell.
        System.Array.Fill(locatons, -1);
        System.Random random = new System.Random();
        List<int> mineLocations = new List<int>();
        int mineCount = 0;
        // Draws until 20 distinct cells are picked. Duplicates and any index with i % rows == 0
        // (column 0) are redrawn, so the board needs more than 20 eligible cells for this loop to
        // finish.
        while (mineCount < 20)
        {
            int mineLocation = random.Next(0, totalTiles);
            if (!mineLocations.Contains(mineLocation)&&mineLocation%rows!=0)
            {
                mineLocations.Add(mineLocation);
                mineCount++;
            }
        }

        // Each resource is instantiated once as a template. Per-cell tiles are cloned from these
        // templates, and the templates are destroyed after the loop, leaving only the clones.
        GameObject emptyTile = (GameObject)GameObject.Instantiate(Resources.Load("TileZero"));
        GameObject oneTile = (GameObject)GameObject.Instantiate(Resources.Load("TileOne"));
        GameObject twoTile = (GameObject)GameObject.Instantiate(Resources.Load("TileTwo"));
        GameObject threeTile = (GameObject)GameObject.Instantiate(Resources.Load("TileThree"));
        GameObject fourTile = (GameObject)GameObject.Instantiate(Resources.Load("TileFour"));
        GameObject fiveTile = (GameObject)GameObject.Instantiate(Resources.Load("TileFive"));
        GameObject sixTile = (GameObject)GameObject.Instantiate(Resources.Load("TileSix"));
        GameObject sevenTile = (GameObject)GameObject.Instantiate(Resources.Load("TileSeven"));
        GameObject eightTile = (GameObject)GameObject.Instantiate(Resources.Load("TileEight"));
        GameObject mineTile = (GameObject)GameObject.Instantiate(Resources.Load("TileMine"));
        GameObject gameBase = (GameObject)GameObject.Instantiate(Resources.Load("platformBase"));
        GameObject character = (GameObject)GameObject.Instantiate(Resources.Load("Character"));
        GameObject baseboard = (GameObject)GameObject.Instantiate(Resources.Load("BaseBoard"));
        // The platform, player and base board are cloned under this transform at fixed positions
        // left of column 0 (x = -2). The player starts 2 units up.
        GameObject platformCopy = Instantiate(gameBase, transform);
        platformCopy.transform.position = new Vector3(-2.0f, 0, -2);
        GameObject ballCopy = Instantiate(character, transform);
        ballCopy.transform.position = new Vector3(-2.0f, 2, -2.5f);
        GameObject boardCopy = Instantiate(baseboard, transform);
        boardCopy.transform.position = new Vector3(-2.0f, 0, -2);

        for (int i = 0; i < totalTiles; i++)
        {
            // Example: i = 23 gives row 2, col 3, so the tile sits at x = 3 * tileSize, z = -2 *
            // tileSize; later rows move toward negative z.
            int row = i / rows;
            int col = i % cols;
            var adj = rows;
            int adjacentmines = 0;
            float xPos=col * tileSize;
            float yPos = 0f;
            float zPos=row * -tileSize;

            // Left-edge cells skip the three left-hand neighbours and check up, up-right, right,
            // down and down-right. The index range tests drop neighbours above the first row or
            // below the last row. Example: i = 0 checks only 1, 10 and 11.
            if (i % adj == 0)
            {
                if (i - adj >= 0 && i - adj < totalTiles && mineLocations.Contains(i - adj))
                    adjacentmines++;
                if (i - adj + 1 >= 0 && i - adj + 1 < totalTiles && mineLocations.Contains(i - adj + 1))
                    adjacentmines++;
                if (i + 1 >= 0 && i + 1 < totalTiles && mineLocations.Contains(i + 1))
                    adjacentmines++;
                if (i + adj >= 0 && i + adj < totalTiles && mineLocations.Contains(i + adj))
                    adjacentmines++;
                if (i + adj + 1 >= 0 && i + adj + 1 < totalTiles && mineLocations.Contains(i + adj + 1))
                    adjacentmines++;
            }
            else if ((i + 1) % adj == 0)
            {
                // Right-edge cells, where i + 1 is a multiple of rows (for example 9 or 19),
                // mirror the left case: up-left, up, left, down-left and down.
                if (i - adj - 1 >= 0 && i - adj - 1 < totalTiles && mineLocations.Contains(i - adj - 1))
                    adjacentmines++;
                if (i - adj >= 0 && i - adj < totalTiles && mineLocations.Contains(i - adj))
                    adjacentmines++;
                if (i - 1 >= 0 && i - 1 < totalTiles && mineLocations.Contains(i - 1))
                    adjacentmines++;
                if (i + adj - 1 >= 0 && i + adj - 1 < totalTiles && mineLocations.Contains(i + adj - 1))
                    adjacentmines++;
                if (i + adj >= 0 && i + adj < totalTiles && mineLocations.Contains(i + adj))
                    adjacentmines++;
            }
            else if (i % adj != 0 && (i + 1) % adj != 0)
            {
                // Interior cells check all eight neighbours; for example, i = 23 checks 12, 13,
                // 14, 22, 24, 32, 33 and 34.
                if (i - adj - 1 >= 0 && i - adj - 1 < totalTiles && mineLocations.Contains(i - adj - 1))
                    adjacentmines++;
                if (i - adj >= 0 && i - adj < totalTiles && mineLocations.Contains(i - adj))
                    adjacentmines++;
                if (i - adj + 1 >= 0 && i - adj + 1 < totalTiles && mineLocations.Contains(i - adj + 1))
                    adjacentmines++;
                if (i - 1 >= 0 && i - 1 < totalTiles && mineLocations.Contains(i - 1))
                    adjacentmines++;
                if (i + 1 >= 0 && i + 1 < totalTiles && mineLocations.Contains(i + 1))
                    adjacentmines++;
                if (i + adj - 1 >= 0 && i + adj - 1 < totalTiles && mineLocations.Contains(i + adj - 1))
                    adjacentmines++;
                if (i + adj >= 0 && i + adj < totalTiles && mineLocations.Contains(i + adj))
                    adjacentmines++;
                if (i + adj + 1 >= 0 && i + adj + 1 < totalTiles && mineLocations.Contains(i + adj + 1))
                    adjacentmines++;
            }

            // Mine cells get the mine tile whatever their count. Other cells get the tile matching
            // adjacentmines, which ranges from 0 to 8.
            if (mineLocations.Contains(i))
            {
                GameObject newtile = Instantiate(mineTile, transform);
                newtile.transform.position = new Vector3(xPos, yPos, zPos);
            }
            else
            {
                switch (adjacentmines)
                {
                    case 0:
                        GameObject newtiles = Instantiate(emptyTile, transform);
                        newtiles.transform.position = new Vector3(xPos, yPos, zPos);
                        // Zero-count cells are recorded in increasing index order. At most 80
                        // cells are not mines, so counter stays within the 100 slots of locatons.
                        locatons[counter] = i;
                        counter++;
                        break;
                    case 1:
                        GameObject newtile1s = Instantiate(oneTile, transform);
                        newtile1s.transform.position = new Vector3(xPos, yPos, zPos);
                        break;
                    case 2:
                        GameObject newtile2s = Instantiate(twoTile, transform);
                        newtile2s.transform.position = new Vector3(xPos, yPos,zPos);
                        break;
                    case 3:
                        GameObject newtile3s = Instantiate(threeTile, transform);
                        newtile3s.transform.position = new Vector3(xPos, yPos,zPos);
                        break;
                    case 4:
                        GameObject newtile4s = Instantiate(fourTile, transform);
                        newtile4s.transform.position = new Vector3(xPos, yPos,zPos);
                        break;
                    case 5:
                        GameObject newtile5s = Instantiate(fiveTile, transform);
                        newtile5s.transform.position = new Vector3(xPos, yPos,zPos);
                        break;
                    case 6:
                        GameObject newtile6s = Instantiate(sixTile, transform);
                        newtile6s.transform.position = new Vector3(xPos, yPos,zPos);
                        break;
                    case 7:
                        GameObject newtile7s = Instantiate(sevenTile, transform);
                        newtile7s.transform.position = new Vector3(xPos, yPos,zPos);
                        break;
                    case 8:
                        GameObject newtile8s = Instantiate(eightTile, transform);
                        newtile8s.transform.position = new Vector3(xPos, yPos,zPos);
                        break;
                }

            }
            
            // Each cap is created 0.61 above its tile and, unlike the tiles, with no parent. grid
            // keeps the cap so UpdateGrid can find the cell for the cap it receives.
            grid[row, col] = (GameObject)GameObject.Instantiate(
                                Resources.Load("Cap"),
                                new Vector3(xPos, yPos+0.61f, zPos),
                                Quaternion.identity);
                                
        }
        Destroy(character);  
        Destroy(gameBase);
        Destroy(mineTile);
        Destroy(oneTile);
        Destroy(twoTile);
        Destroy(emptyTile);
        Destroy(threeTile);
        Destroy(fourTile);
        Destroy(fiveTile);
        Destroy(sixTile);
        Destroy(sevenTile);
        Destroy(eightTile);
        Destroy(baseboard);
       
        
       

    }
    void Update()
    {
       
    }
    /// <summary>
    /// Scans every cell for the one whose cap is the given object. Only if that cell is recorded in
    /// locatons, meaning it has no mined neighbours, does the method hide the adjacent caps. Only
    /// immediate neighbours are hidden, with no further spreading, and the given cap itself is left
    /// as it is. A cap over a numbered or mined cell, or one not in grid, changes nothing.
    /// </summary>
    public void UpdateGrid(GameObject cap)
    {
        grid1 = cap;
        var adj = rows;
        int totalTiles = rows * cols;
        for (int i = 0; i < totalTiles; i++)
        {
            int row = i / rows;
            int col = i % cols;
            countcapsChain = 0;
            // IndexOf gives -1 when i is not recorded as a zero-count cell.
            if (grid[row, col] == cap && System.Array.IndexOf(locatons, i) != -1)
            {

                Debug.Log(row + " , " + col + " , " + i + " , " + adj);

                if (i % adj == 0)
                {
                    // Neighbour choice and bounds tests mirror GenerateGrid. The i - adj >= 0 test
                    // ensures row - 1 is at least 0 before grid is indexed. Each neighbour visited
                    // adds one to the count, whether or not its cap was already inactive. Example:
                    // i = 30 hides the caps of 20, 21, 31, 40 and 41 and counts 5.
                    if (i - adj >= 0 && i - adj < totalTiles)
                    {
                        grid[row - 1, col].SetActive(false);
                        countcapsChain++;
                    }
                    if (i - adj + 1 >= 0 && i - adj + 1 < totalTiles)
                    {
                        grid[row - 1, col + 1].SetActive(false);
                        countcapsChain++;
                    }
                    if (i + 1 >= 0 && i + 1 < totalTiles)
                    {
                        grid[row, col + 1].SetActive(false);
                        countcapsChain++;
                    }
                    if (i + adj >= 0 && i + adj < totalTiles)
                    {
                        grid[row + 1, col].SetActive(false);
                        countcapsChain++;
                    }
                    if (i + adj + 1 >= 0 && i + adj + 1 < totalTiles)
                    {
                        grid[row + 1, col + 1].SetActive(false);
                        countcapsChain++;
                    }
                }
                else if ((i + 1) % adj == 0)
                {
                    if (i - adj - 1 >= 0 && i - adj - 1 < totalTiles)
                    {
                        grid[row - 1, col - 1].SetActive(false);
                        countcapsChain++;
                    }
                    if (i - adj >= 0 && i - adj < totalTiles)
                    {
                        grid[row - 1, col].SetActive(false);
                        countcapsChain++;
                    }
                    if (i - 1 >= 0 && i - 1 < totalTiles)
                    {
                        grid[row, col - 1].SetActive(false);
                        countcapsChain++;
                    }
                    if (i + adj - 1 >= 0 && i + adj - 1 < totalTiles)
                    {
                        grid[row + 1, col - 1].SetActive(false);
                        countcapsChain++;
                    }
                    if (i + adj >= 0 && i + adj < totalTiles)
                    {
                        grid[row + 1, col].SetActive(false);
                        countcapsChain++;
                    }
                }
                else if (i % adj != 0 && (i + 1) % adj != 0)
                {
                    // Example: i = 23 hides the caps of all eight neighbours and reports 8.
                    if (i - adj - 1 >= 0 && i - adj - 1 < totalTiles) {
                        grid[row - 1, col - 1].SetActive(false);
                        countcapsChain++;
                    }
                    if (i - adj >= 0 && i - adj < totalTiles)
                    {
                        grid[row - 1, col].SetActive(false);
                        countcapsChain++;
                    }
                    if (i - adj + 1 >= 0 && i - adj + 1 < totalTiles)
                    {
                        grid[row - 1, col + 1].SetActive(false);
                        countcapsChain++;
                    }
                    if (i - 1 >= 0 && i - 1 < totalTiles)
                    {
                        grid[row, col - 1].SetActive(false);
                        countcapsChain++;
                    }
                    if (i + 1 >= 0 && i + 1 < totalTiles)
                    {
                        grid[row, col + 1].SetActive(false);
                        countcapsChain++;
                    }   
                    if (i + adj - 1 >= 0 && i + adj - 1 < totalTiles)
                    {
                        grid[row + 1, col - 1].SetActive(false);
                        countcapsChain++;
                    }
                    if (i + adj >= 0 && i + adj < totalTiles)
                    {
                        grid[row + 1, col].SetActive(false);
                        countcapsChain++;
                    }
                    if (i + adj + 1 >= 0 && i + adj + 1 < totalTiles)
                    {
                        grid[row + 1, col + 1].SetActive(false);
                        countcapsChain++;
                    }
                }
                Debug.Log("countcapsChain" + countcapsChain);
                // Adds this count to the counter that markMinemedium logs as capcount.
                markMine.chaincapCount(countcapsChain);
                
            }
        }
    }

    
   
    
}
