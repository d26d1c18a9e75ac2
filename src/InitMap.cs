/*
 * Builds a stage when the scene starts. It loads the stage's CSV map from the Android asset path
 * into GameController.stageMapDatas, then creates one panel object for each positive cell, plus
 * the player on the start cell. The largest value marks the goal and value 1 the start, and every
 * other positive value becomes a panel labelled with that value minus one. Panels are added to
 * GameController.tblPanel and counted in panelCount. The start cell is put into GameController.tbl
 * as the first path cell, which GameController's input handling and clear check rely on.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using UnityEngine.UI;


public class InitMap : MonoBehaviour {

    public GameController gameController;
    public Text textStageNum;
    public Text textHint;

    public GameObject parentMapBack;
    public GameObject parentMapFront;
    public GameObject canvas;

    public GameObject prefabPlayer;
    public GameObject prefabPanel;
    public GameObject prefabGoal;

    /// <summary>
    /// Reads the whole file and parses it like readStringCSV.
    /// </summary>
    private List<List<int>> readFileCSV(string path)
    {
        var sr = new StreamReader(path);
        return readStringCSV(sr.ReadToEnd());
    }
    private List<List<int>> readStringCSV(string str)
    {
        List<List<int>> ret = new List<List<int>>();
        // Blank lines and empty entries between commas are dropped. The column count comes from
        // the first row, so each row keeps only that many values. A shorter row throws on
        // charas[n], empty input throws on textArray[0], and a non-numeric entry throws from
        // int.Parse. For "0,1\n2,3" the result is [[0,1],[2,3]].
        var textArray = str.Split( new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );
        var del = new[] { ',' };
        var rows = textArray.Length;
        var columns = textArray[0].Split( del, StringSplitOptions.RemoveEmptyEntries).Length;

        for (int i = 0; i < rows; i++ )
        {
            var list = new List<int>();
            var charas = textArray[i].Split( del, StringSplitOptions.RemoveEmptyEntries );
            for (int n = 0; n < columns; n++)
            {
                var chara = charas[n];
                list.Add(int.Parse(chara));
            }
            ret.Add(list);
        }
        return ret;
    }
    //--------------------------------------------------
    private List<int> readFileCSVLine(string path)
    {
        var sr = new StreamReader(path);
        return readStringCSVLine(sr.ReadToEnd());
    }
    /// <summary>
    /// Parses only the first non-blank line into one list of integers, using the same splitting
    /// rules as readStringCSV.
    /// </summary>
    private List<int> readStringCSVLine(string str)
    {
        List<int> ret = new List<int>();
        var textArray = str.Split( new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );
        var del = new[] { ',' };
        var columns = textArray[0].Split( del, StringSplitOptions.RemoveEmptyEntries).Length;

        var charas = textArray[0].Split( del, StringSplitOptions.RemoveEmptyEntries );
        for (int n = 0; n < columns; n++)
        {
            var chara = charas[n];
            ret.Add(int.Parse(chara));
        }
        return ret;
    }
    //--------------------------------------------------
    private void LogMapData()
    {
        // Writes the grid to the log as comma-separated rows, one text line per map row, with no
        // trailing separators.
        string str = string.Empty;
        for (int i = 0; i < gameController.stageMapDatas.Count; i++)
        {
            for (int n = 0; n < gameController.stageMapDatas[i].Count; n++)
            {
                str += string.Format("{0:D}" , gameController.stageMapDatas[i][n] );
                if (n != gameController.stageMapDatas[i].Count - 1)
                {
                    str += ",";
                }
            }
            if (i != gameController.stageMapDatas.Count - 1)
            {
                str += "\n";
            }
        }
        Debug.Log(str);
    }
    //--------------------------------------------------
    //ゲームオブジェクトを座標で置いてく
    private void SetGameObject(GameObject obj,CELL cell)
    {
        // Places obj on the back map layer at the cell's position. Passing false keeps the local
        // values, so the position and unit scale set next apply in the parent's space.
        Vector3 pos = gameController.CalcPostion(cell);
        obj.transform.SetParent(parentMapBack.transform, false);
        obj.GetComponent<RectTransform>().localPosition = pos;
        obj.GetComponent<RectTransform>().localScale = new Vector3(1.0f,1.0f,1.0f);
    }
    //--------------------------------------------------
    // Use this for initialization
    void Start () {
        //マップ情報取得
        UnityEngine.Random.seed = 19890210 + DataManager.Instance.stageNum + DataManager.Instance.strMode.GetHashCode();
        textStageNum.text = string.Format("{0:D}" , DataManager.Instance.stageNum + 1);

        //hintCounUI表示
        DataManager.Instance.hintCount = PlayerPrefs.GetInt("HINT_COUNT", 5);
        PlayerPrefs.Save();
        // With eternalHintFlag set, the label shows 99. Otherwise it shows the saved hint count,
        // which defaults to 5.
        if (DataManager.Instance.eternalHintFlag == false)
        {
            textHint.text = string.Format("{0:D}", DataManager.Instance.hintCount);
        }
        else
        {
            textHint.text = string.Format("{0:D}", 99);
        }

        // LoadStage must finish before width and height are read from stageMapDatas.
        LoadStage();

        gameController.width = gameController.stageMapDatas[0].Count;
        gameController.height = gameController.stageMapDatas.Count;

        gameController.tblPanel.Clear();
        gameController.panelCount = 0;
        // initPos stays (-1, -1) unless a cell with value 1 is found. That decides below whether a
        // player is created.
        CELL initPos = new CELL();
        initPos.x = -1;
        initPos.y = -1;


        //一番大きい数値ゴール
        var goalnum = 0;
        // The goal is the cell with the largest value. The strict comparison keeps the first such
        // cell in row-major order, and if no value is positive, goalPos is left as it was.
        for (int i = 0; i < gameController.stageMapDatas.Count; i++)
        {
            for (int n = 0; n < gameController.stageMapDatas[i].Count; n++)
            {
                var data = gameController.stageMapDatas[i][n];
                CELL cellGet = new CELL();
                cellGet.pram = data;
                cellGet.x = n;
                cellGet.y = i;

                if (goalnum < data)
                {
                    goalnum = data;
                    gameController.goalPos = cellGet;
                }
            }
        }

        //盤面情報を見て配置
        for (int i = 0; i < gameController.stageMapDatas.Count; i++)
        {
            for (int n = 0; n < gameController.stageMapDatas[i].Count; n++)
            {
                var data = gameController.stageMapDatas[i][n];

                if (data > 0)
                {
                    CELL cellSet = new CELL();
                    cellSet.pram = data;
                    cellSet.x = n;
                    cellSet.y = i;

                    GameObject panel = null;
                    // A value-1 cell becomes the start: it joins GameController.tbl as the first
                    // path cell and gets an empty label, which ShowHint skips. If several cells
                    // hold 1, each is added to tbl and the last one becomes initPos.
                    if (data == 1)
                    {
                        panel = Instantiate(prefabPanel, Vector3.zero, Quaternion.identity);
                        panel.GetComponent<PanelAnime>().cell = cellSet;
                        
                        gameController.tbl.Add(cellSet);
                        
                        initPos = cellSet;
                        gameController.initPos = cellSet;
                        panel.GetComponent<PanelColor>().SetText(string.Empty);
                    }
                    else
                    {
                        // The goal uses its own prefab and gets no label.
                        if(data == goalnum)
                        {
                            panel = Instantiate(prefabGoal, Vector3.zero, Quaternion.identity);
                            panel.GetComponent<PanelAnime>().cell = cellSet;
                        }
                        else
                        {
                            // A middle panel is labelled with its value minus one, so value 4
                            // shows 3. ShowHint compares this label with hintCount.
                            int num = data - 1;
                            panel = Instantiate(prefabPanel, Vector3.zero, Quaternion.identity);
                            panel.GetComponent<PanelAnime>().cell = cellSet;
                            panel.GetComponent<PanelColor>().SetText(num.ToString());
                        }
                    }

                    SetGameObject(panel,cellSet);

                    gameController.tblPanel.Add(panel);
                    gameController.panelCount++;
                }
            }
        }

        // The player is created only when a start cell exists. SetParent without false then moves
        // it to the front layer while keeping its world position.
        if(initPos.x != -1 && initPos.y != -1)
        {
            var obj = Instantiate(prefabPlayer, Vector3.zero, Quaternion.identity);
            SetGameObject(obj,initPos);
            gameController.player = obj;
            gameController.playerController = obj.GetComponent<PlayerController>();
            obj.transform.SetParent(parentMapFront.transform);
        }

    }
    // Update is called once per frame
    void Update () {
	}

    private void LoadStage()
    {
        // The file name uses the mode and the one-based stage number in four digits, so mode easy
        // with stageNum 0 gives map_easy_0001.txt.
        var fileName = string.Format("map_{0:S}_{1:D4}.txt", DataManager.Instance.strMode, DataManager.Instance.stageNum + 1);

        string path = "jar:file://" + Application.dataPath + "!/assets/" + fileName;

        WWW www = new WWW(path);
        // Spins until the request is done, so stageMapDatas is set before Start continues.
        while (!www.isDone)
        {
            ;
        }

        gameController.stageMapDatas = readStringCSV(www.text);
        www.Dispose();
    }

}
