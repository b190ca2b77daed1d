/*
 * Sends OnSceneOver through the ootii MessageDispatcher, plays the pop sound, then loads the scene
 * the caller names.
 */
using UnityEngine;



public class LoadScene : MonoBehaviour
{
  
    // Use this for initialization
    void Start()
    {
       
    }

    public void LoadTheScene(string scene)
    
    {
		com.ootii.Messages.MessageDispatcher.SendMessage(this, "OnSceneOver", 1f, 0);

        AudioManager.playPopButton();
        Application.LoadLevel(scene);
    }
}
