using UnityEngine;


// This script manages things that need to be accessed consistently throughout the entire app

public class MainAppManager : MonoBehaviour
{
    private static MainAppManager _instance;
    public static MainAppManager Instance { get { return _instance; } }

    public int levelNumber;    // Level value from the level selection from LevelScreenScene

    // Start off script
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            // Kept across scene loads so the level set before GameScene loads is still there.
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }

        // On the surviving instance this resets the level to 0 on first creation.
        levelNumber = 0;
    }
    void Start()
    {
       
    }

    // Return level number for this game's selected level 
    public int getLevel()
    {
        return levelNumber;
    }
    // Assign level value chosen from LevelScreenScene
    public void setLevel(int num)
    {
        levelNumber = num;


    }
}
