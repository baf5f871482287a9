// Stand-in for the loading-screen asset's script: shows its loading object and asks for the scene.
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSceneDemo : MonoBehaviour
{
    public void LoadScene(string sceneName)
    {
        gameObject.SetActive(true);
        SceneManager.LoadScene(sceneName);
    }
}
