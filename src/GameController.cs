/*
 * Runs one stage of a path-drawing puzzle on a grid. The player drags from the end of a path onto
 * cells whose map value is positive, and the path must visit every panel, entering the goal last.
 * The path is kept in tbl as cells starting at initPos. Update turns each drag of 30 pixels or
 * more into one action: it adds the next unvisited panel found by CheckCell, undoes the last step
 * when the drag reverses it, or animates the panels that can still be reached. Each added step
 * creates a line object in tblLine and gives the player a target from CalcPostion. stageMapDatas,
 * tblPanel, panelCount, initPos, goalPos and the player must be filled in before drawing begins.
 * When tbl reaches panelCount, StageClear records progress and stops input.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Grid coordinate of a map cell: x is the column and y the row of stageMapDatas, so y grows
/// downward on screen. pram holds the cell's map value when InitMap sets it.
/// </summary>
public class CELL
{
    public int pram;
    public int x;
    public int y;
}
//--------------------------------------------------------------
public class GameController : MonoBehaviour
{
    public FadeController           fadeController;
    public GameObject               resultController;
    public GameObject[]             button;
    public GameObject               parentMapFront;
    public GameObject               parentMapBack;
    public GameObject               parentLine;
    public GameObject               parentHint;
    public MaioShow                 maio;
    public GameObject               player;
    public PlayerController         playerController;
    public GameObject               buttonRetry;

    /// <summary>
    /// touchFlag is armed on press and cleared after one step is evaluated. touchTrgPos is the
    /// screen position where the press began, and distances are measured from it.
    /// </summary>
    private bool					touchFlag;
	private Vector3					touchTrgPos;
	private Vector3					touchPos;

	public GameObject 				prefabLineLeft;
	public GameObject 				prefabLineRight;
	public GameObject 				prefabLineDown;
	public GameObject 				prefabLineUp;

    /// <summary>
    /// Cells of the drawn path in order. Index 0 is the start cell, and the last entry is where the
    /// next segment begins. Its count is compared with panelCount to detect the clear.
    /// </summary>
    public List<CELL>               tbl = new List<CELL> ();
    /// <summary>
    /// One line object per path segment. Update, Undo and Retry change this list and tbl together,
    /// so it stays one entry shorter than tbl.
    /// </summary>
    public List<GameObject>         tblLine = new List<GameObject> ();
    /// <summary>
    /// Map grid indexed [row][column]. A value of 0 or less means no panel, 1 marks the start and
    /// the largest value marks the goal.
    /// </summary>
    public List<List<int>>          stageMapDatas = new List<List<int>>();//マップ情報
    /// <summary>
    /// Panel objects in the row-major order InitMap creates them. GetPanelIndex looks them up by
    /// cell, and the hint and animation code scans them.
    /// </summary>
    public List<GameObject>         tblPanel = new List<GameObject> ();
    /// <summary>
    /// Cells the path could extend to from its current end. The list is rebuilt on each evaluated
    /// drag and after each added step.
    /// </summary>
    private List<CELL>              tblCheck = new List<CELL>();//次に進める場所情報

    public CELL                     initPos;//最初の座標
    public CELL                     goalPos;//赤い玉の座標

    public int                      panelCount;//配置してあるパネルの数

    public bool                     gameFlag;

    public int                      width;//マップ横のセル数
    public int                      height;//マップ縦のセル数

    public int                      hintCount;
    private ImobileShow             imobileShow;

    /// <summary>
    /// Directions in grid terms: UP lowers y and DOWN raises it, matching the row order of
    /// stageMapDatas.
    /// </summary>
    enum DIR
    {
        DIR_NONE,
        DIR_LEFT,
        DIR_RIGHT,
        DIR_UP,
        DIR_DOWN,
    }
    /// <summary>
    /// lastDir is the direction of the last segment, or DIR_NONE while the path is only the start
    /// cell. A drag opposite to it undoes instead of extending.
    /// </summary>
    private DIR                     nowDir;
    private DIR                     lastDir;

    /// <summary>
    /// Reveals the hint on each panel whose label number is at most hintCount. InitMap labels
    /// middle panels with their map value minus one, so hintCount 2 reveals the panels with values
    /// 2 and 3. Panels without PanelColor or with an empty label are skipped.
    /// </summary>
    public void ShowHint()
    {
        Debug.Log(hintCount);
        for(int i=0;i<tblPanel.Count;i++)
        {
            var panel = tblPanel[i].GetComponent<PanelColor>();
            if (panel)
            {
                var text = panel.textHint.GetComponent<Text>();//文字取得
                if (text.text != string.Empty)
                {
                    if (int.Parse(text.text) <= hintCount)
                    {
                        panel.ShowHint();
                    }
                }
            }
        }
    }

    //--------------------------------------------------------------
    //マップ上の座標を現在座標に変更する
    public Vector3 CalcPostion(CELL cell)
    {
        // Centres the grid on the origin at 100 units per cell, flips y so row 0 is at the top,
        // and shifts up by 100. For width 5 and height 5, dx and dy are 2, so cell (0,0) maps to
        // (-200, 300) and cell (4,4) to (200, -100).
        float dx = (width - 1) * 0.5f;
        float dy = (height - 1) * 0.5f;
        Vector3 pos = new Vector3((cell.x - dx) * 100, (cell.y - dy) * -100 + 100, 0);
        return pos;
    }
    //--------------------------------------------------------------
    //ステージクリア
    public void StageClear()
    {
        // gameFlag is lowered first because the clear check in Update also needs it. This keeps
        // StageClear from running again on the next frame.
        gameFlag = false;
        resultController.SetActive(true);
        //リザルトシーン遷移
        string strKey = string.Format("CLEAR_{0}_{1:D4}", DataManager.Instance.strMode.ToUpper(), DataManager.Instance.stageNum + 1);
        string strMode = string.Format("CLEAR_{0}_MAX", DataManager.Instance.strMode.ToUpper());
        string strTotal = "CLEAR_TOTAL";
        string strMovieCount = "CLEAR_MOVIE_COUNT";

        // The stage key reads 0 only before the stage's first clear. So the total and the score
        // sent through RankingUtility rise once per stage, while the movie count below rises on
        // every clear.
        if (PlayerPrefs.GetInt(strKey) == 0)
        {
            PlayerPrefs.SetInt(strTotal, PlayerPrefs.GetInt(strTotal) + 1);
            string id = DataManager.Instance.googlePlayId;
            RankingUtility.SendScore(id, DataManager.Instance.stageNum + 1);
        }

        //動画回数カウント
        PlayerPrefs.SetInt(strMovieCount, PlayerPrefs.GetInt(strMovieCount) + 1);

        PlayerPrefs.SetInt(strKey, 1);

        // Keeps the maximum: clearing stage 3 after stage 7 leaves the stored value at 7.
        int nStageNum = PlayerPrefs.GetInt(strMode, 0);
        if (DataManager.Instance.stageNum + 1 > nStageNum)
        {
            PlayerPrefs.SetInt(strMode, DataManager.Instance.stageNum + 1);
        }
        PlayerPrefs.Save();

        //動画表示
        imobileShow.ShowFullScreen();

        if (SingletonMonoBehaviour<AudioManager>.Instance)
            SingletonMonoBehaviour<AudioManager>.Instance.StopBGM();
        SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_result");
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_result");
    }
    //ステージリトライ
    public void Retry()
    {
        //ライン削除
        foreach (Transform n in parentLine.transform)
        {
            // Removes every line object under parentLine, then also destroys the entries of
            // tblLine before emptying it.
            GameObject.Destroy(n.gameObject);
        }
        tbl.Clear();
        // The path restarts as the start cell alone, which is why lastDir can go back to DIR_NONE.
        tbl.Add(initPos);
        for (int i = 0; i < tblLine.Count; i++)
        {
            GameObject.Destroy(tblLine[i]);
        }
        tblLine.Clear();
        lastDir = DIR.DIR_NONE;

        //プレイヤーを初期位置に
        Vector3 pos = CalcPostion(initPos);

        // The player is placed at the start directly: the RectTransform gets the start point, and
        // so do lastPos, nowPos and targetPos.
        playerController.lastPos = pos;
        player.GetComponent<RectTransform>().localPosition = pos;
        playerController.nowPos = pos;
        playerController.targetPos = pos;

        // Stops the retry button animation, which Update starts when the path has nowhere left to
        // go.
        buttonRetry.GetComponent<ButtonRetryAnime>().animeFlag = false;
    }
    //一手やり直す
    public void Undo()
    {
        // The start cell is never removed, so a path of one cell is left unchanged.
        if (tbl.Count <= 1)
        {
            return;
        }
        // Drops the last cell and its line together, then snaps the player to the new end of the
        // path.
        tbl.RemoveAt(tbl.Count - 1);
        GameObject.Destroy(tblLine[tblLine.Count-1]);
        tblLine.RemoveAt(tblLine.Count-1);
        CELL cell = tbl[tbl.Count - 1];
        Vector3 pos = CalcPostion(cell);
        playerController.lastPos = pos;
        player.GetComponent<RectTransform>().localPosition = pos;
        playerController.targetPos = pos;
        // lastDir is recomputed from the remaining last two cells, so the reverse-drag rule
        // follows the shortened path.
        lastDir = CheckLastDir();
        buttonRetry.GetComponent<ButtonRetryAnime>().animeFlag = false;
    }
    /// <summary>
    /// Undo with the pull-back sound. Update calls this when a drag reverses lastDir.
    /// </summary>
    public void UndoSound()
    {
        Undo();
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_line_pul");
    }
    public void DisplayHint(bool flag)
    {
        parentHint.SetActive(flag);
    }
    /// <summary>
    /// Converts a screen point to local coordinates inside rectTransform, using Camera.main.
    /// </summary>
    private Vector2 GetLocalPosition(RectTransform rectTransform, Vector2 screenPosition)
    {
        Vector2 localPosition = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPosition, Camera.main, out localPosition);
        return localPosition;
    }
    //--------------------------------------------------------------
    private void Start () {
        imobileShow = GameObject.FindGameObjectWithTag("ImobileShow").GetComponent<ImobileShow>();

        SingletonMonoBehaviour<AudioManager>.Instance.StopBGM();
        string strBGM = string.Empty;
        // Picks a game track at random from the first bgmGameMax of the five names.
        int n = Random.Range(0, DataManager.Instance.bgmGameMax);
        switch (n)
        {
            case 0:
                strBGM = "bgm_game_001";
                break;
            case 1:
                strBGM = "bgm_game_002";
                break;
            case 2:
                strBGM = "bgm_game_003";
                break;
            case 3:
                strBGM = "bgm_game_004";
                break;
            case 4:
                strBGM = "bgm_game_005";
                break;
        }
        SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM(strBGM);

        // The hint panel stays hidden until DataManager raises hintFlag, which Update checks.
        DisplayHint(false);

        touchFlag = false;
		touchTrgPos = Vector3.zero;

        lastDir = DIR.DIR_NONE;

        initPos = new CELL();
        goalPos = new CELL();

        panelCount = 0;

        // gameFlag enables both input handling and the clear check in Update.
        gameFlag = true;
    }
    //--------------------------------------------------------------
    private DIR TurnDir(DIR dir)
    {
        // Returns the opposite direction. DIR_NONE maps to DIR_NONE.
        switch (dir)
        {
            case DIR.DIR_LEFT: return DIR.DIR_RIGHT;
            case DIR.DIR_RIGHT: return DIR.DIR_LEFT;
            case DIR.DIR_UP: return DIR.DIR_DOWN;
            case DIR.DIR_DOWN: return DIR.DIR_UP;
        }
        return DIR.DIR_NONE;
    }
    //--------------------------------------------------------------
    private bool TurnCheck(DIR dirNow , DIR dirLast)
    {
        // True when dirNow points back along dirLast, for example DIR_LEFT against DIR_RIGHT.
        if(TurnDir(dirNow) == dirLast)
        {
            return true;
        }
        return false;
    }
    //--------------------------------------------------------------
    private bool DirCheck(DIR dir)
    {
        bool flag = false;

        int count = tbl.Count;
        if (count > 1)
        {
            DIR dirLast = DIR.DIR_NONE;
            CELL cell1 = tbl[count - 1];
            CELL cell2 = tbl[count - 2];

            if (cell1.x == cell2.x)
            {
                dirLast = (cell1.x > cell2.x) ? DIR.DIR_RIGHT : DIR.DIR_LEFT;
            }
            else
            {
                dirLast = (cell1.y > cell2.y) ? DIR.DIR_DOWN : DIR.DIR_UP;
            }

            if (TurnCheck(dir, dirLast))
            {
                flag = true;
            }

            Debug.Log(dir+"a"+dirLast);
        }
        return flag;
    }
    //--------------------------------------------------------------
    private int GetPanelIndex(CELL cell)
    {
        // Linear search of tblPanel by the coordinates in PanelAnime.cell. It returns the first
        // match's index, or -1. Update uses it to colour a new line like the panel the line starts
        // from.
        int n = -1;
        for(int i = 0; i < tblPanel.Count; i++)
        {
            CELL cellGet = tblPanel[i].GetComponent<PanelAnime>().cell;
            if ((cellGet.x == cell.x) && (cellGet.y == cell.y))
            {
                n = i;
                break;
            }
        }
        return n;
    }
    //--------------------------------------------------------------
    //インデックスを取得
    private int GetIndex(CELL cell)
    {
        // Position of the cell in the drawn path, comparing coordinates only, or -1 when the cell
        // is not on the path.
        int n = -1;
        for (int i = 0; i < tbl.Count; i++)
        {
            if ((tbl[i].x == cell.x) && (tbl[i].y == cell.y))
            {
                n = i;
                break;
            }
        }
        return n;
    }
    /// <summary>
    /// Same lookup, taking bare coordinates.
    /// </summary>
    private int GetIndex(int x, int y)
    {
        CELL cell = new CELL();
        cell.x = x;
        cell.y = y;
        return GetIndex(cell);
    }
    //--------------------------------------------------------------
    //エリア内ならtrueを返す関数
    private bool AreaCheck(int x ,int y)
    {
        // The width comes from row 0 only. This holds because readStringCSV gives every row the
        // same length as the first.
        if( x < 0 || x >= stageMapDatas[0].Count )
        {
            return false;
        }
        if( y < 0 || y >= stageMapDatas.Count )
        {
            return false;
        }
        return true;
    }
    //--------------------------------------------------------------
    private CELL CheckNextCell(int x,int y,DIR dir)
    {
		// Scans in dir starting at (x, y) itself and returns the first cell with a positive map
		// value, or (-1, -1) if the edge comes first. Path cells are not excluded here. Callers
		// pass the neighbour of the path end as (x, y).
		CELL retCell = new CELL();
		retCell.x = -1;
		retCell.y = -1;
		switch(dir)
		{
			case DIR.DIR_LEFT:
	            for(int xx=0;xx<stageMapDatas[0].Count;xx++)
	            {
					if(AreaCheck((x - xx),y))
		            {
		                if (stageMapDatas[y][x - xx] > 0)
		                {
		                    retCell.x = x-xx;
		                    retCell.y = y;
		                    break;
		                }
		            }
		            else
	                {
		                break;
	                }
	            }
			break;
			case DIR.DIR_RIGHT:
	            for(int xx=0;xx<stageMapDatas[0].Count;xx++)
	            {
					if(AreaCheck((x + xx),y))
		            {
		                if (stageMapDatas[y][x + xx] > 0)
		                {
		                    retCell.x = x+xx;
		                    retCell.y = y;
		                    break;
		                }
		            }
		            else
	                {
		                break;
	                }
	            }
			break;
			case DIR.DIR_DOWN:
	            for(int yy=0;yy<stageMapDatas.Count;yy++)
	            {
	                if(AreaCheck(x,(y + yy)))
	                {
	                    if (stageMapDatas[y + yy][x] > 0)
	                    {
	                        retCell.x = x;
	                        retCell.y = y+yy;
	                        break;
	                    }
	                }
	                else
	                {
	                    break;
	                }
	            }
			break;
			case DIR.DIR_UP:
	            for(int yy=0;yy<stageMapDatas.Count;yy++)
	            {
					if(AreaCheck(x,(y - yy)))
		            {
		                if (stageMapDatas[y - yy][x] > 0)
		                {
		                    retCell.x = x;
		                    retCell.y = y-yy;
		                    break;
		                }
		            }
		            else
	                {
		                break;
	                }
	            }
			break;
		}

		return retCell;
    }
    //--------------------------------------------------------------
    private CELL CheckCell(int x, int y ,DIR dir)
    {
		// Same scan as CheckNextCell, but it also skips cells already on the path, passing over
		// empty cells and visited panels alike. For a row 1,0,2,3 with columns 0 and 2 on the
		// path, scanning right from column 1 returns column 3.
		CELL retCell = new CELL();
		retCell.x = -1;
		retCell.y = -1;

		switch(dir)
		{
			case DIR.DIR_LEFT:
	            for(int xx=0;xx<stageMapDatas[0].Count;xx++)
	            {
					if(AreaCheck((x - xx),y))
		            {
		                if (stageMapDatas[y][x - xx] > 0 && GetIndex((x - xx), y) == -1)
		                {
		                    retCell.x = x-xx;
		                    retCell.y = y;
		                    break;
		                }
		            }
		            else
	                {
		                break;
	                }
	            }
			break;
			case DIR.DIR_RIGHT:
	            for(int xx=0;xx<stageMapDatas[0].Count;xx++)
	            {
					if(AreaCheck((x + xx),y))
		            {
		                if (stageMapDatas[y][x + xx] > 0 && GetIndex((x + xx), y) == -1)
		                {
		                    retCell.x = x+xx;
		                    retCell.y = y;
		                    break;
		                }
		            }
		            else
	                {
		                break;
	                }
	            }
			break;
			case DIR.DIR_DOWN:
	            for(int yy=0;yy<stageMapDatas.Count;yy++)
	            {
	                if(AreaCheck(x,(y + yy)))
	                {
	                    if (stageMapDatas[y + yy][x] > 0 && GetIndex(x, (y + yy)) == -1)
	                    {
	                        retCell.x = x;
	                        retCell.y = y+yy;
	                        break;
	                    }
	                }
	                else
	                {
	                    break;
	                }
	            }
			break;
			case DIR.DIR_UP:
	            for(int yy=0;yy<stageMapDatas.Count;yy++)
	            {
					if(AreaCheck(x,(y - yy)))
		            {
		                if (stageMapDatas[y - yy][x] > 0 && GetIndex(x, (y - yy)) == -1)
		                {
		                    retCell.x = x;
		                    retCell.y = y-yy;
		                    break;
		                }
		            }
		            else
	                {
		                break;
	                }
	            }
			break;
		}

		return retCell;
    }
    //--------------------------------------------------------------
    //一つ前の向きを計算
    private DIR CheckLastDir()
    {
        // Compares the last two path cells. Because y grows downward, a smaller y means DIR_UP. A
        // path of one cell gives DIR_NONE, and two cells that are equal or not on a shared row or
        // column are logged and also give DIR_NONE.
        if (tbl.Count <= 1)
        {
            return DIR.DIR_NONE;
        }
        int count = tbl.Count - 1;
        CELL cell1 = tbl[count];
        CELL cell2 = tbl[count - 1];

        if ( cell1.x > cell2.x && cell1.y == cell2.y )
        {
            return DIR.DIR_RIGHT;
        }
        else if ( cell1.x < cell2.x && cell1.y == cell2.y )
        {
            return DIR.DIR_LEFT;
        }
        else if (cell1.x == cell2.x && cell1.y < cell2.y)
        {
            return DIR.DIR_UP;
        }
        else if (cell1.x == cell2.x && cell1.y > cell2.y)
        {
            return DIR.DIR_DOWN;
        }
        else
        {
            Debug.Log("error CheckLastDir");
        }
        return DIR.DIR_NONE;
    }
    //--------------------------------------------------------------
    private void Update()
	{
        // Shows the hint panel when DataManager raises hintFlag, then lowers the flag so the
        // request is handled once.
        if (DataManager.Instance.hintFlag == true)
        {
            DisplayHint(true);
            DataManager.Instance.hintFlag = false;
        }

        //クリア判定
        if (tbl.Count == panelCount && gameFlag)
        {
            // This check runs before the gameFlag return, and StageClear lowers gameFlag. So the
            // clear fires once, as soon as the path holds every panel.
            StageClear();
        }

        if (gameFlag == false)
        {
            return;
        }

		// A press records where the drag starts and arms touchFlag.
		if (Input.GetButtonDown ("Fire1"))
		{
			touchFlag = true;
			touchTrgPos = Input.mousePosition;
		}

		if (Input.GetButton("Fire1") && touchFlag)
		{
			touchPos = Input.mousePosition;
			var distance = Vector3.Distance(touchPos, touchTrgPos);
			// A step is evaluated only after the pointer has moved 30 pixels or more from where
			// the press began.
			if (distance >= 30)
			{
                //線を伸ばせるかチェック
                var n = tbl.Count-1;
                // The current end of the path is where the next segment would start.
                CELL cell = tbl[n];

                //現在線を伸ばせるか調べる
                CELL cell1;
                CELL cell2;
                CELL nextCell;

                // Collects the cells reachable from the path end in each direction, leaving out
                // the one that would reverse lastDir, since that drag undoes instead. The panels
                // in this list animate below when the drag finds nothing to add.
                tblCheck.Clear();
                nextCell = CheckCell(cell.x + 1, cell.y, DIR.DIR_RIGHT);
                if (nextCell.x != -1 && nextCell.y != -1 && lastDir != DIR.DIR_LEFT)
                {
                    tblCheck.Add(nextCell);
                }

                nextCell = CheckCell(cell.x - 1, cell.y, DIR.DIR_LEFT);
                if (nextCell.x != -1 && nextCell.y != -1 && lastDir != DIR.DIR_RIGHT)
                {
                    tblCheck.Add(nextCell);
                }

                nextCell = CheckCell(cell.x, cell.y - 1, DIR.DIR_UP);
                if (nextCell.x != -1 && nextCell.y != -1 && lastDir != DIR.DIR_DOWN)
                {
                    tblCheck.Add(nextCell);
                }

                nextCell = CheckCell(cell.x, cell.y + 1, DIR.DIR_DOWN);
                if (nextCell.x != -1 && nextCell.y != -1 && lastDir != DIR.DIR_UP)
                {
                    tblCheck.Add(nextCell);
                }

                // The larger drag axis picks the direction, and ties go to the vertical axis.
                // Screen y grows upward, so a positive dy means DIR_UP. For example, dx 40 and dy
                // -10 give DIR_RIGHT.
                var dx = touchPos.x - touchTrgPos.x;
				var dy = touchPos.y - touchTrgPos.y;

                DIR dir = DIR.DIR_NONE;
                if (Mathf.Abs(dx) > Mathf.Abs(dy))
                {
                    if (dx > 0)
                    {
                        cell1 = CheckCell(cell.x + 1, cell.y, DIR.DIR_RIGHT);
                        cell2 = CheckNextCell(cell.x + 1, cell.y, DIR.DIR_RIGHT);
                        dir = DIR.DIR_RIGHT;
                    }
                    else
                    {
                        cell1 = CheckCell(cell.x - 1, cell.y, DIR.DIR_LEFT);
                        cell2 = CheckNextCell(cell.x + 1, cell.y, DIR.DIR_RIGHT);
                        dir = DIR.DIR_LEFT;
                    }
                }
                else
                {
                    if (dy > 0)
                    {
                        cell1 = CheckCell(cell.x, cell.y - 1, DIR.DIR_UP);
                        cell2 = CheckNextCell(cell.x, cell.y - 1, DIR.DIR_UP);
                        dir = DIR.DIR_UP;
                    }
                    else
                    {
                        cell1 = CheckCell(cell.x, cell.y + 1, DIR.DIR_DOWN);
                        cell2 = CheckNextCell(cell.x, cell.y + 1, DIR.DIR_DOWN);
                        dir = DIR.DIR_DOWN;
                    }
                }

                // When addFlag is set, the step is not added. When moveFlag is cleared, the panel
                // animation is skipped too.
                bool addFlag = false;
                bool moveFlag = true;
                // Blocks the step whenever playerController.CheckMove() returns false.
                if(!playerController.CheckMove())
                {
					addFlag = true;
                    Debug.Log("1" + playerController.moveFlag);
                }

                // The goal can only be entered as the last panel. With panelCount 5, a path of 3
                // cells is blocked (4 < 5), while a path of 4 may step onto the goal and reach 5.
                if (cell1.x == goalPos.x && cell1.y == goalPos.y && (tbl.Count+1) < panelCount)
                {
                    addFlag = true;
                    Debug.Log("2");
                }

                // A drag opposite to the last segment removes that segment through UndoSound
                // instead of adding one. Each of these four checks tests a different dir, so at
                // most one matches per drag. With lastDir DIR_NONE, none of them match.
                if (lastDir == DIR.DIR_LEFT && dir == DIR.DIR_RIGHT )
                {
                    addFlag = true;
                    moveFlag = false;

                    UndoSound();
                }
                if (lastDir == DIR.DIR_RIGHT && dir == DIR.DIR_LEFT )
                {
                    addFlag = true;
                    moveFlag = false;
                    UndoSound();
                }
                if (lastDir == DIR.DIR_UP && dir == DIR.DIR_DOWN)
                {
                    addFlag = true;
                    moveFlag = false;
                    UndoSound();
                }
                if (lastDir == DIR.DIR_DOWN && dir == DIR.DIR_UP)
                {
                    addFlag = true;
                    moveFlag = false;
                    UndoSound();
                }

                Debug.Log(addFlag);

                // cell1 is (-1, -1) when no unvisited panel lies in the drag direction.
                if (cell1.x != -1 && cell1.y != -1)
                {
                    if(addFlag == false)
                    {
                        //同じ位置に登録されていないかチェック
                        var index = GetIndex(cell1);
                        // Because CheckCell already skips path cells, a valid cell1 is normally
                        // absent from tbl at this point.
                        if (index == -1)//登録されていない場合は登録する
                        {
                            // lastDir is updated before tblCheck is rebuilt below, so the rebuilt
                            // list leaves out the new reverse direction.
                            lastDir = dir;

                            //playerを移動する
                            Vector3 pos = CalcPostion(cell1);
                            // The player is given a start point and a target rather than being
                            // placed, and lastPos is taken from its current position.
                            playerController.lastPos = player.GetComponent<RectTransform>().localPosition;

                            playerController.targetPos = pos;

                            //線を追加して描画
                            tbl.Add(cell1);
                            //ライン生成
                            GameObject prefab = null;
                            // The prefab matches dir and is placed at the previous end cell, and
                            // the new cell's position becomes its LineAnime target. The line takes
                            // the colour of the panel it starts from when that panel is found.
                            switch (dir)
                            {
                                case DIR.DIR_UP: prefab = prefabLineUp; break;
                                case DIR.DIR_DOWN: prefab = prefabLineDown; break;
                                case DIR.DIR_LEFT: prefab = prefabLineLeft; break;
                                case DIR.DIR_RIGHT: prefab = prefabLineRight; break;
                            }
                            int colorIndex = GetPanelIndex(cell);
                            var LineClone = Instantiate(prefab, Vector3.zero, Quaternion.identity);
                            Vector3 posLine = CalcPostion(cell);
                            LineClone.transform.SetParent(parentLine.transform,false);
                            LineClone.GetComponent<RectTransform>().localPosition = posLine;
                            LineClone.GetComponent<LineAnime>().targetPos = CalcPostion(cell1);
                            if (colorIndex >= 0)
                            {
                                LineClone.GetComponent<Image>().color = tblPanel[colorIndex].GetComponent<Image>().color;
                            }
                            tblLine.Add(LineClone);

                            //現在位置かくにん
                            if (tbl.Count != panelCount )
                            {
                                // The step sound is skipped for the step that completes the path,
                                // because StageClear plays its own audio on the next Update.
                                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_line_1");
                            }

                            //現在線を伸ばせるか調べる
                            tblCheck.Clear();
                            nextCell = CheckCell(cell1.x + 1, cell1.y, DIR.DIR_RIGHT);
                            if (nextCell.x != -1 && nextCell.y != -1 && lastDir != DIR.DIR_LEFT)
                            {
                                tblCheck.Add(nextCell);
                            }

                            nextCell = CheckCell(cell1.x - 1, cell1.y, DIR.DIR_LEFT);
                            if (nextCell.x != -1 && nextCell.y != -1 && lastDir != DIR.DIR_RIGHT)
                            {
                                tblCheck.Add(nextCell);
                            }

                            nextCell = CheckCell(cell1.x, cell1.y - 1, DIR.DIR_UP);
                            if (nextCell.x != -1 && nextCell.y != -1 && lastDir != DIR.DIR_DOWN)
                            {
                                tblCheck.Add(nextCell);
                            }

                            nextCell = CheckCell(cell1.x, cell1.y + 1, DIR.DIR_DOWN);
                            if (nextCell.x != -1 && nextCell.y != -1 && lastDir != DIR.DIR_UP)
                            {
                                tblCheck.Add(nextCell);
                            }

                            // With no reachable cell while panels remain, the path is stuck, so
                            // the retry button starts animating.
                            if(tblCheck.Count == 0 && tbl.Count != panelCount)
                            {
                                buttonRetry.GetComponent<ButtonRetryAnime>().animeFlag = true;
                            }
                        }
                    }
                }
                else
                {
                    //アニメスタート
                    if(moveFlag == true)
                    {
                        // When the drag finds no panel, the panels listed in tblCheck animate to
                        // show the moves that remain. A reverse drag clears moveFlag and skips
                        // this.
                        if (tblCheck.Count > 0)
                        {
                            CELL cell3;
                            CELL cell4;
                            for (int i = 0; i < tblPanel.Count; i++)
                            {
                                var panel = tblPanel[i].GetComponent<PanelAnime>();
                                cell3 = panel.cell;
                                for (int n1 = 0; n1 < tblCheck.Count; n1++)
                                {
                                    cell4 = tblCheck[n1];
                                    if (cell3.x == cell4.x && cell3.y == cell4.y)
                                    {
                                        panel.AnimeStart();
                                    }
                                }
                            }
                        }
                    }
                }
				// Disarming touchFlag means each press produces at most one evaluated step.
				// Another step needs a new press.
				touchFlag = false;
			}
		}

		if (Input.GetButtonUp ("Fire1"))
		{
			touchFlag = false;
		}
	}
}
