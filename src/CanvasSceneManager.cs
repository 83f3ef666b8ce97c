/*
 * Button handlers that save the game under the configured save name and then load a scene index
 * from GameDatabase: the next level, the current level again, or the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class CanvasSceneManager : MonoBehaviour
{

    public void NextLevel()
    {
        SaveAndLoad.rt.Save(SettingsDatabase.rt.saveGameName);
        StartCoroutine(LoadNextScene(GameDatabase.rt.nextLevel));
    }

    public void Restart()
    {
        SaveAndLoad.rt.Save(SettingsDatabase.rt.saveGameName);
        StartCoroutine(LoadNextScene(GameDatabase.rt.isInLevel));
    }

    public void GoToMenu()
    {
        SaveAndLoad.rt.Save(SettingsDatabase.rt.saveGameName);
        StartCoroutine(LoadNextScene(GameDatabase.rt.menuLevel));
    }

    /// <summary>
    /// Saving happens before this starts. The coroutine yields one frame at a time until the
    /// asynchronous load reports done.
    /// </summary>
    private IEnumerator LoadNextScene(int nextLevelGo)
    {
        // que cargue NextLevel
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(nextLevelGo);

        // mientras siga cargando la escena
        while (!asyncLoad.isDone)
        {
            // no hagas nada y espera siguiente frame
            yield return null;
        }
    }

}
