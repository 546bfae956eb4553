using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public string mainMenuSceneName = "Main Menu"; // Change to your actual scene name

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ReturnToMainMenu();
        }
    }

    // --- Public Method for UI ---
    public void OnPlayerDied()
    {
        ReturnToMainMenu();
    }

    public void ReturnToMainMenu()
    {
        Time.timeScale = 1f; // Ensure time is flowing for the scene load
        // PlayerCam locks and hides the cursor, so both are undone here before the menu scene
        // loads.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        SceneManager.LoadScene(mainMenuSceneName);
    }
}
