/*
 * Builds a 15-by-15 board of hidden cells when the scene starts, and opens the caps around a
 * touched cell that has no neighbouring mine. Start calls GenerateGrid, which picks 40 mine cells
 * and counts each cell's neighbouring mines. It then places the matching tile under this object
 * and covers each cell with a Cap object stored in grid[row, col]. Cells with no neighbouring mine
 * are recorded in locatons. When UpdateGrid receives a cap, it finds that cap's cell; if the cell
 * is recorded, it hides the surrounding caps and reports how many it hid to the markMinehard found
 * in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class gridmngerhard : MonoBehaviour
{
    /// <summary>
    /// rows and cols must stay equal and match the 15-by-15 size of grid: a cell index is split
    /// with rows for the row and cols for the column, and gridSize takes rows as the width.
    /// </summary>
    [SerializeField]
    private int rows = 15;
    [SerializeField]
    private int cols = 15;
    /// <summary>
    /// tileSize is the spacing between cell centres in world units; cells run along +x by column
    /// and along -z by row.
    /// </summary>
    [SerializeField]
    private float tileSize = 1.0f;
    /// <summary>
    /// grid holds the Cap object covering each cell, indexed [row, col]; GenerateGrid fills it and
    /// UpdateGrid searches it by object reference.
    /// </summary>
    public GameObject[,] grid = new GameObject[15, 15];
    /// <summary>
    /// grid1 keeps the last cap passed to UpdateGrid.
    /// </summary>
    public GameObject grid1;
    /// <summary>
    /// locatons lists, in increasing order, the indices of non-mine cells with no neighbouring
    /// mine; UpdateGrid checks a touched cell against it.
    /// </summary>
    public int[] locatons = new int[100];
    /// <summary>
    /// markMine receives the number of caps hidden by UpdateGrid.
    /// </summary>
    private markMinehard markMine;
    /// <summary>
    /// Counts the caps hidden around one touched cell. It is passed to markMine.
    /// </summary>
    public int countcapsChain;
    /// <summary>
    /// The board is built once here; UpdateGrid relies on the grid and locatons that this call
    /// fills.
    /// </summary>
    private void Start()
    {
        GenerateGrid();
    }
    /// <summary>
    /// Awake runs before Start, so markMine is found before the board exists or any cap can be
    /// touched.
    /// </summary>
    private void Awake()
    {
        markMine = FindObjectOfType<markMinehard>();
    }
    /// <summary>
    /// GenerateGrid picks the mine cells, places one tile per cell showing either a mine or that
    /// cell's neighbouring mine count, and lays a cap above each tile. It also spawns the platform,
    /// the character and the base board under this object.
    /// </summary>
    void GenerateGrid()
    {
        int cellCount = rows * cols;
        int counter = 0;
        // Unused slots of locatons hold -1, which matches no cell.
        Array.Fill(locatons, -1);
        // A new unseeded Random gives a different mine layout on each run.
        var rnd = new System.Random();
        var randomNumbers = new List<int>();
        int randomNumber;
        // make 40, for easy mode 10 mines
        int i = 0;
        // Draws repeat until 40 distinct indices are kept. Duplicates are rejected, and so are
        // indices in column 0 (multiples of rows, such as 0, 15 and 30), so mines land only among
        // the other 210 cells.
        while (i < 40)
        {
            randomNumber = rnd.Next(0, cellCount);
            if (!randomNumbers.Contains(randomNumber) && randomNumber % rows != 0)
            {
                randomNumbers.Add(randomNumber);
                i++;
            }
        }

        // Each prefab is instantiated once as a template, cloned for each cell below, and
        // destroyed after the loop.
        GameObject TileZero = (GameObject)Instantiate(Resources.Load("TileZero"));
        GameObject TileOne = (GameObject)Instantiate(Resources.Load("TileOne"));
        GameObject TileTwo = (GameObject)Instantiate(Resources.Load("TileTwo"));
        GameObject TileThree = (GameObject)Instantiate(Resources.Load("TileThree"));
        GameObject TileFour = (GameObject)Instantiate(Resources.Load("TileFour"));
        GameObject TileFive = (GameObject)Instantiate(Resources.Load("TileFive"));
        GameObject TileSix = (GameObject)Instantiate(Resources.Load("TileSix"));
        GameObject TileSeven = (GameObject)Instantiate(Resources.Load("TileSeven"));
        GameObject TileEight = (GameObject)Instantiate(Resources.Load("TileEight"));
        GameObject TileMine = (GameObject)Instantiate(Resources.Load("TileMine"));
        GameObject platform = (GameObject)Instantiate(Resources.Load("platformBase"));
        GameObject ball = (GameObject)Instantiate(Resources.Load("Character"));
        GameObject BaseBoard = (GameObject)Instantiate(Resources.Load("BaseBoard"));
        // The platform and base board sit at (-2, 0, -2), and the character starts 2 units up,
        // outside the cell area, which begins at the origin.
        GameObject platformCopy = Instantiate<GameObject>(platform, this.transform);
        platformCopy.transform.position = new Vector3(-2, 0, -2);
        GameObject ballCopy = Instantiate<GameObject>(ball, this.transform);
        ballCopy.transform.position = new Vector3(-2, 2, -2.5f);

        GameObject boardCopy = Instantiate<GameObject>(BaseBoard, this.transform);
        boardCopy.transform.position = new Vector3(-2, 0, -2);



        // Cells are numbered row by row: index i2 maps to row i2 / rows and column i2 % cols. In a
        // 15-by-15 board, cell 20 is row 1, column 5 and sits at x = 5, z = -1.
        for (int i2 = 0; i2 < cellCount; i2++)
        {
            int row = i2 / rows;
            int col = i2 % cols;
            int gridSize = rows; // assume a square grid
            int mineCount = 0;

            float xOffset = rows * tileSize;
            float yOffset = 0f; // fixed y offset
            float zOffset = 0f;

            xOffset = col * tileSize;
            zOffset = row * -tileSize;

            // Which neighbours are tested depends on the column. A left-edge cell skips the three
            // offsets ending in -1 and a right-edge cell skips those ending in +1, because those
            // indices wrap into the next row's far column. For example, cell 15 (row 1, column 0)
            // minus 1 is cell 14, which is row 0, column 14 and not a neighbour. The >= 0 and <
            // cellCount tests drop rows above the top and below the bottom.
            if (i2 % gridSize == 0)
            {
                // left edge
                if (i2 - gridSize >= 0 && i2 - gridSize < cellCount && randomNumbers.Contains(i2 - gridSize)) mineCount++;
                if (i2 - gridSize + 1 >= 0 && i2 - gridSize + 1 < cellCount && randomNumbers.Contains(i2 - gridSize + 1)) mineCount++;
                if (i2 + 1 >= 0 && i2 + 1 < cellCount && randomNumbers.Contains(i2 + 1)) mineCount++;
                if (i2 + gridSize >= 0 && i2 + gridSize < cellCount && randomNumbers.Contains(i2 + gridSize)) mineCount++;
                if (i2 + gridSize + 1 >= 0 && i2 + gridSize + 1 < cellCount && randomNumbers.Contains(i2 + gridSize + 1)) mineCount++;
            }
            else if ((i2 + 1) % gridSize == 0)
            {
                // right edge
                if (i2 - gridSize - 1 >= 0 && i2 - gridSize - 1 < cellCount && randomNumbers.Contains(i2 - gridSize - 1)) mineCount++;
                if (i2 - gridSize >= 0 && i2 - gridSize < cellCount && randomNumbers.Contains(i2 - gridSize)) mineCount++;
                if (i2 - 1 >= 0 && i2 - 1 < cellCount && randomNumbers.Contains(i2 - 1)) mineCount++;
                if (i2 + gridSize - 1 >= 0 && i2 + gridSize - 1 < cellCount && randomNumbers.Contains(i2 + gridSize - 1)) mineCount++;
                if (i2 + gridSize >= 0 && i2 + gridSize < cellCount && randomNumbers.Contains(i2 + gridSize)) mineCount++;
            }
            else if (i2 % gridSize != 0 && (i2 + 1) % gridSize != 0)
            {
                // in between left and right edges
                if (i2 - gridSize - 1 >= 0 && i2 - gridSize - 1 < cellCount && randomNumbers.Contains(i2 - gridSize - 1)) mineCount++;
                if (i2 - gridSize >= 0 && i2 - gridSize < cellCount && randomNumbers.Contains(i2 - gridSize)) mineCount++;
                if (i2 - gridSize + 1 >= 0 && i2 - gridSize + 1 < cellCount && randomNumbers.Contains(i2 - gridSize + 1)) mineCount++;
                if (i2 - 1 >= 0 && i2 - 1 < cellCount && randomNumbers.Contains(i2 - 1)) mineCount++;
                if (i2 + 1 >= 0 && i2 + 1 < cellCount && randomNumbers.Contains(i2 + 1)) mineCount++;
                if (i2 + gridSize - 1 >= 0 && i2 + gridSize - 1 < cellCount && randomNumbers.Contains(i2 + gridSize - 1)) mineCount++;
                if (i2 + gridSize >= 0 && i2 + gridSize < cellCount && randomNumbers.Contains(i2 + gridSize)) mineCount++;
                if (i2 + gridSize + 1 >= 0 && i2 + gridSize + 1 < cellCount && randomNumbers.Contains(i2 + gridSize + 1)) mineCount++;
            }

            // A mine cell gets a mine tile and its neighbour count is ignored; only non-mine cells
            // show a number.
            if (randomNumbers.Contains(i2))
            {
                var tile = Instantiate<GameObject>(TileMine, this.transform);
                tile.transform.position = new Vector3(xOffset, yOffset, zOffset);
            }
            else
            {
                switch (mineCount)
                {
                    case 0:
                        var tilez = Instantiate<GameObject>(TileZero, this.transform);
                        tilez.transform.position = new Vector3(xOffset, yOffset, zOffset);
                        // Only zero-count cells are recorded, in the order the loop reaches them,
                        // so counter ends as the number of such cells.
                        locatons[counter] = i2;
                        counter++;
                        break;
                    case 1:
                        var tilez1 = Instantiate<GameObject>(TileOne, this.transform);
                        tilez1.transform.position = new Vector3(xOffset, yOffset, zOffset);
                        break;
                    case 2:
                        var tilez2 = Instantiate<GameObject>(TileTwo, this.transform);
                        tilez2.transform.position = new Vector3(xOffset, yOffset, zOffset);
                        break;
                    case 3:
                        var tilez3 = Instantiate<GameObject>(TileThree, this.transform);
                        tilez3.transform.position = new Vector3(xOffset, yOffset, zOffset);
                        break;
                    case 4:
                        var tilez4 = Instantiate<GameObject>(TileFour, this.transform);
                        tilez4.transform.position = new Vector3(xOffset, yOffset, zOffset);
                        break;
                    case 5:
                        var tilez5 = Instantiate<GameObject>(TileFive, this.transform);
                        tilez5.transform.position = new Vector3(xOffset, yOffset, zOffset);
                        break;
                    case 6:
                        var tilez6 = Instantiate<GameObject>(TileSix, this.transform);
                        tilez6.transform.position = new Vector3(xOffset, yOffset, zOffset);
                        break;
                    case 7:
                        var tilez7 = Instantiate<GameObject>(TileSeven, this.transform);
                        tilez7.transform.position = new Vector3(xOffset, yOffset, zOffset);
                        break;
                    case 8:
                        var tilez8 = Instantiate<GameObject>(TileEight, this.transform);
                        tilez8.transform.position = new Vector3(xOffset, yOffset, zOffset);
                        break;
                }
            }

            // Caps are raised 0.61 above the tile and are not parented to this object; the
            // reference stored in grid is what UpdateGrid compares against.
            grid[row, col] = (GameObject)Instantiate(Resources.Load("Cap"), new Vector3(xOffset, yOffset + 0.61f, zOffset), Quaternion.identity);
        }
        
        // Destroying the templates removes only the originals made above; the clones placed on the
        // board are separate objects and remain.
        Destroy(ball);
        Destroy(platform);
        Destroy(TileMine);
        Destroy(TileOne);
        Destroy(TileTwo);
        Destroy(TileThree);
        Destroy(TileFour);
        Destroy(TileFive);
        Destroy(TileSix);
        Destroy(TileSeven);
        Destroy(TileEight);
        Destroy(TileZero);
        Destroy(BaseBoard);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// UpdateGrid takes a touched cap and scans every cell for the one whose grid entry is that
    /// exact object. If that cell has no neighbouring mine, it hides the caps of all in-range
    /// neighbours and passes their count to markMine.chaincapCount. A cap that matches no cell, or
    /// a cell showing a number or a mine, changes nothing.
    /// </summary>
    public void UpdateGrid(GameObject cap)
    {
        grid1 = cap;
        int gridSize = rows;
        int cellCount = rows * cols;
        for (int i = 0; i < cellCount; i++)
        {
            int row = i / rows;
            int col = i % cols;

            // The count is reset for every cell, so the value passed on covers only the matched
            // cell's neighbours.
            countcapsChain = 0;

            if (grid[row, col] == cap)
            {
                // Array.IndexOf gives -1 when i is not one of the recorded zero-count cells.
                if (Array.IndexOf(locatons, i) != -1)
                {
                    Debug.Log(row + " , " + col + " , " + i + " , " + gridSize);
                    // The same column split as in GenerateGrid picks which neighbours exist. Here
                    // the three tests are separate ifs, but with gridSize above 1 a cell falls
                    // into exactly one of them. The index bounds tests keep row - 1 and row + 1
                    // inside grid.
                    if (i % gridSize == 0)
                    {
                        // left edge
                        if (i - gridSize >= 0 && i - gridSize < cellCount)
                        {
                            // Each neighbour in range adds one to the count even if its cap was
                            // already hidden, so the top-left cell always reports 3 and an
                            // interior cell reports 8.
                            grid[row - 1, col].SetActive(false);
                            countcapsChain++;
                        }
                        if (i - gridSize + 1 >= 0 && i - gridSize + 1 < cellCount)
                        {
                            grid[row - 1, col + 1].SetActive(false);
                            countcapsChain++;
                        }
                        if (i + 1 >= 0 && i + 1 < cellCount)
                        {
                            grid[row, col + 1].SetActive(false);
                            countcapsChain++;
                        }
                        if (i + gridSize >= 0 && i + gridSize < cellCount)
                        {
                            grid[row + 1, col].SetActive(false);
                            countcapsChain++;
                        }
                        if (i + gridSize + 1 >= 0 && i + gridSize + 1 < cellCount)
                        {
                            grid[row + 1, col + 1].SetActive(false);
                            countcapsChain++;
                        }

                    }
                    if ((i + 1) % gridSize == 0)
                    {
                        // right edge
                        if (i - gridSize - 1 >= 0 && i - gridSize - 1 < cellCount)
                        {
                            grid[row - 1, col - 1].SetActive(false);
                            countcapsChain++;
                        }
                        if (i - gridSize >= 0 && i - gridSize < cellCount)
                        {
                            grid[row - 1, col].SetActive(false);
                            countcapsChain++;
                        }
                        if (i - 1 >= 0 && i - 1 < cellCount)
                        {
                            grid[row, col - 1].SetActive(false);
                            countcapsChain++;
                        }
                        if (i + gridSize - 1 >= 0 && i + gridSize - 1 < cellCount)
                        {
                            grid[row + 1, col - 1].SetActive(false);
                            countcapsChain++;
                        }
                        if (i + gridSize >= 0 && i + gridSize < cellCount)
                        {
                            grid[row + 1, col].SetActive(false);
                            countcapsChain++;
                        }
                    }
                    if (i % gridSize != 0 && (i + 1) % gridSize != 0)
                    {
                        // in between left and right edges
                        if (i - gridSize - 1 >= 0 && i - gridSize - 1 < cellCount)
                        {
                            grid[row - 1, col - 1].SetActive(false);
                            countcapsChain++;
                        }
                        if (i - gridSize >= 0 && i - gridSize < cellCount)
                        {
                            grid[row - 1, col].SetActive(false);
                            countcapsChain++;
                        }
                        if (i - gridSize + 1 >= 0 && i - gridSize + 1 < cellCount)
                        {
                            grid[row - 1, col + 1].SetActive(false);
                            countcapsChain++;
                        }
                        if (i - 1 >= 0 && i - 1 < cellCount)
                        {
                            grid[row, col - 1].SetActive(false);
                            countcapsChain++;
                        }
                        if (i + 1 >= 0 && i + 1 < cellCount)
                        {
                            grid[row, col + 1].SetActive(false);
                            countcapsChain++;
                        }
                        if (i + gridSize - 1 >= 0 && i + gridSize - 1 < cellCount)
                        {
                            grid[row + 1, col - 1].SetActive(false);
                            countcapsChain++;
                        }
                        if (i + gridSize >= 0 && i + gridSize < cellCount)
                        {
                            grid[row + 1, col].SetActive(false);
                            countcapsChain++;
                        }
                        if (i + gridSize + 1 >= 0 && i + gridSize + 1 < cellCount)
                        {
                            grid[row + 1, col + 1].SetActive(false);
                            countcapsChain++;
                        }
                    }
                    Debug.Log("countcapsChain" + countcapsChain);
                    // Only the direct neighbours are hidden; a neighbour that is itself a
                    // zero-count cell is not opened further by this call.
                    markMine.chaincapCount(countcapsChain);
                }
            }
        }
    }
}
