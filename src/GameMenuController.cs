/*
 * Drives the level-select menu. On start it shows or hides the restart button and starts the
 * background music. It then activates the scene objects of the current level group and updates the
 * level icons. After 14 seconds it animates the current level's icon and loads the play scene.
 * Progress lives in the static DataManager (Level, Win, Restart), which buttons and keys change.
 * Each frame Update reads debug keys that save or load icon positions as JSON, clear saved data,
 * toggle a panel or pick a level, and then saves DataManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using FenveFen;
using LitJson;
using System.IO;

public class GameMenuController : MonoBehaviour {
    /// <summary>
    /// Coordinates held as strings, filled from float.ToString() in AddPointToGameMenu and
    /// round-tripped through LitJson.
    /// </summary>
    [System.Serializable]
    public struct Decoration
    {
        public string x;
        public string y;
        public string z;
    }
    /// <summary>
    /// One saved point; AddPointToGameMenu sets only PointsElements, so Points keeps its default
    /// with null strings.
    /// </summary>
    [System.Serializable]
    public struct PointStructItem
    {
        public Decoration PointsElements;
        public Decoration Points;
    }

    /// <summary>
    /// Scene objects shown or hidden per level by Levels, grouped as house1-3, sad1-3, dvor and
    /// majak.
    /// </summary>
    public GameObject house1;
    public GameObject house2;
    public GameObject house3;
    public GameObject majak;
    public GameObject dvor;
    public GameObject sad1;
    public GameObject sad2;
    public GameObject sad3;
    /// <summary>
    /// Level icons; each needs a Button component and a first child, both of which SetIconsParams
    /// uses.
    /// </summary>
    public Image house1Image;
    public Image house2Image;
    public Image house3Image;
    public Image majakImage;
    public Image dvorImage;
    public Image sad1Image;
    public Image sad2Image;
    public Image sad3Image;

    /// <summary>
    /// Sprites swapped onto the matching icon once that level is reached or passed.
    /// </summary>
    public Sprite house1ImageCheck;
    public Sprite house2ImageCheck;
    public Sprite house3ImageCheck;
    public Sprite majakImageCheck;
    public Sprite dvorImageCheck;
    public Sprite sad1ImageCheck;
    public Sprite sad2ImageCheck;
    public Sprite sad3ImageCheck;

    public Image house1ImageRamka;
    public Image house2ImageRamka;
    public Image house3ImageRamka;
    public Image sad1ImageRamka;
    public Image sad2ImageRamka;
    public Image sad3ImageRamka;
    public Image dvorImageRamka;
    public Image majakImageRamka;

    public GameObject lineDots;
    /// <summary>
    /// Replaced by Resources.Load in MyStart and LoadData, so any value set in the Inspector is
    /// overwritten.
    /// </summary>
    public TextAsset sweetsTextAsset;
    /// <summary>
    /// Filled by AddPointToGameMenu and written out by SaveData; PointsList2 receives what LoadData
    /// reads back.
    /// </summary>
    public List<PointStructItem> PointsList;
    public List<PointStructItem> PointsList2;
    /// <summary>
    /// Scratch values reused for every point. Both are structs, so each Add stores a copy, and
    /// later overwrites do not alter earlier entries.
    /// </summary>
    private Decoration example;
    private PointStructItem structItem;
    public GameObject menuRestart;
    public GameObject buttonRestart;
    public GameObject panelkaLevels;

    /// <summary>
    /// Track name handed to AudioController.PlayMusic.
    /// </summary>
    private string BackMusic = "GameBackground";


    // Use this for initialization
    void Start () {
        MyStart();
    }

    /// <summary>
    /// Sets the menu to the saved progress, then schedules the automatic start of the current
    /// level.
    /// </summary>
    private void MyStart()
    {
        ShowMenuRestart();
        AudioController.StopStreams2();
        AudioController.PlayMusic(BackMusic);
        Levels();
        SetSpriteLevelIcons();
        // Invoke looks StartLevel up by name, so renaming that method breaks the timer without a
        // compile error.
        Invoke("StartLevel", 14f);



        // Only checks that the Points asset exists and logs either way; the text is not parsed
        // here.
        sweetsTextAsset = (TextAsset)Resources.Load("Points", typeof(TextAsset));
        if (sweetsTextAsset == null)
        {
            Debug.LogWarning("No file \"Points\" found");
        }
        else
        {
            Debug.LogWarning("file \"Points\" isset");
        }
    }

    /// <summary>
    /// The restart button is visible only while DataManager.Restart is true.
    /// </summary>
    public void ShowMenuRestart()
    {
        if (DataManager.Restart)
        {
            buttonRestart.SetActive(true);
        }
        else
        {
            buttonRestart.SetActive(false);
        }
    }

    /// <summary>
    /// SetRestart and SerPlay both pass a flag to DataManager.RestartGame and then reload this menu
    /// scene, so MyStart runs again with the new state.
    /// </summary>
    public void SetRestart()
    {
        DataManager.RestartGame(true);
        FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.GameMenu, FenveFen.SceneLoader.TransitionMethod.Default, -1, SceneManager.LoadSceneMode.Single);
    }

    public void SerPlay()
    {
        DataManager.RestartGame(false);
        FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.GameMenu, FenveFen.SceneLoader.TransitionMethod.Default, -1, SceneManager.LoadSceneMode.Single);
    }

    public void ShowMenuForRestart()
    {
        menuRestart.SetActive(!menuRestart.activeSelf);
    }

    /// <summary>
    /// Stores the chosen level and loads the Sample scene directly, skipping the icon animation in
    /// scaleMenuItem.
    /// </summary>
    public void SetLevelWin(int lvl)
    {
        DataManager.SetLevel(lvl);
        FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.Sample, FenveFen.SceneLoader.TransitionMethod.Default, -1, SceneManager.LoadSceneMode.Single);
    }



    /// <summary>
    /// Appends eight points in the order house1, house2, house3, sad1, sad2, sad3, majak, dvor. The
    /// last two read positions from scene objects, not icons. Each call adds eight more, so calling
    /// it twice gives sixteen entries.
    /// </summary>
    public void AddPointToGameMenu()
    {
        example.x = house1Image.transform.position.x.ToString();
        example.y = house1Image.transform.position.y.ToString();
        example.z = house1Image.transform.position.z.ToString();
        structItem.PointsElements = example;
        PointsList.Add(structItem);

        example.x = house2Image.transform.position.x.ToString();
        example.y = house2Image.transform.position.y.ToString();
        example.z = house2Image.transform.position.z.ToString();
        structItem.PointsElements = example;
        PointsList.Add(structItem);

        example.x = house3Image.transform.position.x.ToString();
        example.y = house3Image.transform.position.y.ToString();
        example.z = house3Image.transform.position.z.ToString();
        structItem.PointsElements = example;
        PointsList.Add(structItem);

        example.x = sad1Image.transform.position.x.ToString();
        example.y = sad1Image.transform.position.y.ToString();
        example.z = sad1Image.transform.position.z.ToString();
        structItem.PointsElements = example;
        PointsList.Add(structItem);

        example.x = sad2Image.transform.position.x.ToString();
        example.y = sad2Image.transform.position.y.ToString();
        example.z = sad2Image.transform.position.z.ToString();
        structItem.PointsElements = example;
        PointsList.Add(structItem);

        example.x = sad3Image.transform.position.x.ToString();
        example.y = sad3Image.transform.position.y.ToString();
        example.z = sad3Image.transform.position.z.ToString();
        structItem.PointsElements = example;
        PointsList.Add(structItem);

        example.x = majak.transform.position.x.ToString();
        example.y = majak.transform.position.y.ToString();
        example.z = majak.transform.position.z.ToString();
        structItem.PointsElements = example;
        PointsList.Add(structItem);

        example.x = dvor.transform.position.x.ToString();
        example.y = dvor.transform.position.y.ToString();
        example.z = dvor.transform.position.z.ToString();
        structItem.PointsElements = example;
        PointsList.Add(structItem);

    }

    /// <summary>
    /// Writes into the Resources folder under Application.dataPath, the same Points asset that
    /// MyStart and LoadData read with Resources.Load.
    /// </summary>
    void SaveData()
    {
        string jsonString = JsonMapper.ToJson(PointsList);
        File.WriteAllText(Application.dataPath + "/Resources/Points.txt", jsonString);
    }

    void LoadData()
    {
        sweetsTextAsset = (TextAsset)Resources.Load("Points", typeof(TextAsset));
        if (sweetsTextAsset == null)
        {
            Debug.LogWarning("No file \"Points\" found");
            return;
        }
        else
        {
            Debug.LogWarning("file \"Points\" isset");
        }
        // Parses into PointsList2, replacing its previous contents; PointsList is left untouched.
        PointsList2 = JsonMapper.ToObject<List<PointStructItem>>(sweetsTextAsset.text);
    }

    /// <summary>
    /// Debug keys checked each frame from Update; several may fire in the same frame.
    /// </summary>
    public void PressKey()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            SaveData();
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            LoadData();
        }

        if(Input.GetKeyDown(KeyCode.C))
        {
            DataManager.Clear();
            print("PlayerPrefs.DeleteAll");

        }

        // The null check lets the scene run without a panel assigned.
        if (Input.GetKeyDown(KeyCode.M) && panelkaLevels != null)
        {
            panelkaLevels.SetActive(!panelkaLevels.activeSelf);
        }
    }

   
    /// <summary>
    /// Activates dots one by one, waiting 0.5 s before each. Three dots appear at 0.5, 1.0 and 1.5
    /// s, and then the coroutine ends. The list needs at least one element, since index 0 is read
    /// before the count is checked.
    /// </summary>
    IEnumerator Loading(List<GameObject> DotsList)
    {
        int i = 0;
        while(true)
        {
            yield return new WaitForSeconds(0.5f);
           
            DotsList[i].SetActive(true);
            ++i;
            if (i > DotsList.Count - 1)
                break;
        }
    }


    /// <summary>
    /// Same as Loading, but every dot is activated in one frame; index 0 is also read before the
    /// count is checked.
    /// </summary>
    void LoadingNoWaiting(List<GameObject> DotsList)
    {
        int i = 0;
        while (true)
        {
            DotsList[i].SetActive(true);
            ++i;
            if (i > DotsList.Count - 1)
                break;
        }
    }

    /// <summary>
    /// Marks an icon as reachable by giving it the new sprite and enabling its Button. With active
    /// set, it also enables the Image that GetComponentInChildren finds on the first child or below
    /// it. SetSpriteLevelIcons uses this flag for levels below the current one.
    /// </summary>
    public void SetIconsParams(Image img, Sprite spr, bool active = false)
    {
        img.sprite = spr;
        img.GetComponent<Button>().enabled = true;
        if(active)
        {
          img.transform.GetChild(0).GetComponentInChildren<Image>().enabled = true;
        }

    }

    /// <summary>
    /// For level N from 0 to 7, icons before N get the active flag and icon N gets only sprite and
    /// Button. For example, Level 2 gives house1 and house2 with their child Image on, and house3
    /// without it. Icon order is house1-3, sad1-3, dvor, majak. A Level outside 0 to 7 changes no
    /// icon, and when Win is set all eight are marked active.
    /// </summary>
    public void SetSpriteLevelIcons()
    {

        if(!DataManager.Win)
        {
            switch (DataManager.Level)
            {
                case 0:
                    SetIconsParams(house1Image, house1ImageCheck);
                    break;
                case 1:
                    SetIconsParams(house1Image, house1ImageCheck, true);
                    SetIconsParams(house2Image, house2ImageCheck);
                    break;
                case 2:
                    SetIconsParams(house1Image, house1ImageCheck, true);
                    SetIconsParams(house2Image, house2ImageCheck, true);
                    SetIconsParams(house3Image, house3ImageCheck);
                    break;
                case 3:
                    SetIconsParams(house1Image, house1ImageCheck, true);
                    SetIconsParams(house2Image, house2ImageCheck, true);
                    SetIconsParams(house3Image, house3ImageCheck, true);
                    SetIconsParams(sad1Image, sad1ImageCheck);
                    break;
                case 4:
                    SetIconsParams(house1Image, house1ImageCheck, true);
                    SetIconsParams(house2Image, house2ImageCheck, true);
                    SetIconsParams(house3Image, house3ImageCheck, true);
                    SetIconsParams(sad1Image, sad1ImageCheck, true);
                    SetIconsParams(sad2Image, sad2ImageCheck);
                    break;
                case 5:
                    SetIconsParams(house1Image, house1ImageCheck, true);
                    SetIconsParams(house2Image, house2ImageCheck, true);
                    SetIconsParams(house3Image, house3ImageCheck, true);
                    SetIconsParams(sad1Image, sad1ImageCheck, true);
                    SetIconsParams(sad2Image, sad2ImageCheck, true);
                    SetIconsParams(sad3Image, sad3ImageCheck);
                    break;
                case 6:
                    SetIconsParams(house1Image, house1ImageCheck, true);
                    SetIconsParams(house2Image, house2ImageCheck, true);
                    SetIconsParams(house3Image, house3ImageCheck, true);
                    SetIconsParams(sad1Image, sad1ImageCheck, true);
                    SetIconsParams(sad2Image, sad2ImageCheck, true);
                    SetIconsParams(sad3Image, sad3ImageCheck, true);
                    SetIconsParams(dvorImage, dvorImageCheck);
                    break;
                case 7:
                    SetIconsParams(house1Image, house1ImageCheck, true);
                    SetIconsParams(house2Image, house2ImageCheck, true);
                    SetIconsParams(house3Image, house3ImageCheck, true);
                    SetIconsParams(sad1Image, sad1ImageCheck, true);
                    SetIconsParams(sad2Image, sad2ImageCheck, true);
                    SetIconsParams(sad3Image, sad3ImageCheck, true);
                    SetIconsParams(dvorImage, dvorImageCheck, true);
                    SetIconsParams(majakImage, majakImageCheck);
                    break;
            }
        }
        else
        {
            SetIconsParams(house1Image, house1ImageCheck, true);
            SetIconsParams(house2Image, house2ImageCheck, true);
            SetIconsParams(house3Image, house3ImageCheck, true);
            SetIconsParams(sad1Image, sad1ImageCheck, true);
            SetIconsParams(sad2Image, sad2ImageCheck, true);
            SetIconsParams(sad3Image, sad3ImageCheck, true);
            SetIconsParams(dvorImage, dvorImageCheck, true);
            SetIconsParams(majakImage, majakImageCheck, true);
        }
    }



    /// <summary>
    /// Runs once from the Invoke in MyStart. If the restart menu is open at that moment, the level
    /// never starts automatically, since nothing schedules it again.
    /// </summary>
    void StartLevel()
    {
        if(!menuRestart.activeSelf)
        {
            nextScene();
        }
    }

    /// <summary>
    /// Maps Level to its icon in the same order as SetSpriteLevelIcons. It writes the same level
    /// back through DataManager.SetLevel before animating, and a Level outside 0 to 7 does nothing.
    /// </summary>
    private void nextScene()
    {
        

        if (DataManager.Level == 0)
        {
            DataManager.SetLevel(0);
            scaleMenuItem(house1Image.gameObject);
        }
        else
        if (DataManager.Level == 1)
        {
            DataManager.SetLevel(1);
            scaleMenuItem(house2Image.gameObject);
        }
        else
        if (DataManager.Level == 2)
        {
            DataManager.SetLevel(2);
            scaleMenuItem(house3Image.gameObject);
        }
        else
        if (DataManager.Level == 3)
        {
            DataManager.SetLevel(3);
            scaleMenuItem(sad1Image.gameObject);
        }
        else
        if (DataManager.Level == 4)
        {
            DataManager.SetLevel(4);
            scaleMenuItem(sad2Image.gameObject);
        }
        else
        if (DataManager.Level == 5)
        {
            DataManager.SetLevel(5);
            scaleMenuItem(sad3Image.gameObject);
        }
        else
        if (DataManager.Level == 6)
        {
            DataManager.SetLevel(6);
            scaleMenuItem(dvorImage.gameObject);
        }
        else
        if (DataManager.Level == 7)
        {
            DataManager.SetLevel(7);
            scaleMenuItem(majakImage.gameObject);
        }
    }

    // Update is called once per frame
    void Update () {
        // PressKey runs before SetLevel, so in a frame with both C and a digit pressed, the level
        // is set after the clear and then saved.
        PressKey();
        SetLevel();
    }

    /// <summary>
    /// Writes Level without saving; the SetLevel call in the next Update saves it.
    /// </summary>
    public void SetLevels(int value)
    {
        DataManager.Level = value;
    }

    public void GoToLastScene()
    {
        FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.LastScene, FenveFen.SceneLoader.TransitionMethod.Default, -1, SceneManager.LoadSceneMode.Single);
    }

    public void GoToLacScene()
    {
        FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.Lac, FenveFen.SceneLoader.TransitionMethod.Default, -1, SceneManager.LoadSceneMode.Single);
    }

    /// <summary>
    /// Digit keys 1 to 8 select levels 0 to 7. If several are pressed in one frame, the highest
    /// wins, because later checks overwrite earlier ones.
    /// </summary>
    private void SetLevel()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            DataManager.Level = 0;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            DataManager.Level = 1;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            DataManager.Level = 2;
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            DataManager.Level = 3;
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            DataManager.Level = 4;
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            DataManager.Level = 5;
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            DataManager.Level = 6;
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            DataManager.Level = 7;
        }

        // Runs every frame, whether or not a key was pressed.
        DataManager.SaveData();
    }

    /// <summary>
    /// Hides all eight objects, then shows those of the current group from the current level
    /// onward. Level 0 shows house1-3, Level 1 house2 and house3, Level 4 sad2 and sad3, and Level
    /// 6 only dvor. Other values leave everything hidden.
    /// </summary>
    private void Levels()
    {
        ShienEnable(house1, false);
        ShienEnable(house2, false);
        ShienEnable(house3, false);

        ShienEnable(sad1, false);
        ShienEnable(sad2, false);
        ShienEnable(sad3, false);

        ShienEnable(majak, false);
        ShienEnable(dvor, false);


        if (DataManager.Level == 0)
        {
            ShienEnable(house1, true);
            ShienEnable(house2, true);
            ShienEnable(house3, true);
        }
        else if (DataManager.Level == 1)
        {
            ShienEnable(house2, true);
            ShienEnable(house3, true);
        }
        else if (DataManager.Level == 2)
        {
            ShienEnable(house3, true);
        }
       
        else if (DataManager.Level == 3)
        {
            ShienEnable(sad1, true);
            ShienEnable(sad2, true);
            ShienEnable(sad3, true);
        }
        else if (DataManager.Level == 4)
        {
            ShienEnable(sad2, true);
            ShienEnable(sad3, true);
        }
        else if (DataManager.Level == 5)
        {
            ShienEnable(sad3, true);
        }
        else if (DataManager.Level == 6)
        {
            ShienEnable(dvor, true);
        }
        else if (DataManager.Level == 7)
        {
            ShienEnable(majak, true);
        }


    }

    public void ShienEnable(GameObject o, bool value)
    {
        o.SetActive(value);
    }

    /// <summary>
    /// First half of a two-step handshake with SetActiveAnimator. This call turns the Animator off
    /// and arms nextLoad. After a 1 s delay the object scales to (1.5, 0.5, 1) over 0.16 s, and the
    /// completion callback turns the Animator back on and loads the Sample scene.
    /// </summary>
    public void scaleMenuItem(GameObject a)
    {
        nObj = a;
        SetActiveAnimator(false);
        nObj.transform.DOScale(new Vector3(1.5f, 0.5f, 1f), 0.16f).SetDelay(1f).OnComplete(() => SetActiveAnimator());
    }

    /// <summary>
    /// nextLoad flips on every call, so only every second call switches scenes. A second
    /// scaleMenuItem before the tween finishes would find nextLoad already true and load the scene
    /// at once.
    /// </summary>
    void SetActiveAnimator(bool active = true)
    {
        nObj.GetComponent<Animator>().enabled = active;

        if(nextLoad)
        {
            FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.Sample, FenveFen.SceneLoader.TransitionMethod.Default, -1, SceneManager.LoadSceneMode.Single);
        }

        nextLoad = !nextLoad;

    }

    /// <summary>
    /// State shared between scaleMenuItem and its tween callback; only one animated icon is tracked
    /// at a time, and nextLoad starts false so the first call never loads.
    /// </summary>
    GameObject nObj;
    bool nextLoad = false;
}
