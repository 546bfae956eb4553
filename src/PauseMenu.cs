using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenuUI;
    private bool isPaused = false;

    void Update()
    {
        // Toggle pause with Escape
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
                Resume();
            else
                Pause();
        }
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f; // Resume game
        isPaused = false;
        // Mouse-look takes the cursor back
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void Pause()
    {
        pauseMenuUI.SetActive(true);
        // Zero timeScale halts scaled time and physics, but Update and input still run, so Escape
        // can resume.
        Time.timeScale = 0f; // Stop game
        isPaused = true;
        // Free the cursor so the menu's buttons can be clicked
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
