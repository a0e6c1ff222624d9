/*
 * Loads a scene by build index, or logs and quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwicher : MonoBehaviour
{
    public void ChangeToScene(int sceneToChangeTo)
    {
        Application.LoadLevel(sceneToChangeTo);
    }

    
    public void QuitGame()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
}
