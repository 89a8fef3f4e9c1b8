/*
 * Runs the menu screen. Start wires the Play button, which loads the Game scene additively so this
 * menu scene stays loaded. ChangeMenuState shows one panel and hides another, and the settings and
 * credits handlers use it to move between the menu and those panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Button _playBtn;
    private Button _settingsBtn;
    private Button _creditsBtn;
    private Button _quitBtn;
    private Button _settingsBackBtn;
    private Button _creditsBackBtn;
    private GameObject _menu;
    private GameObject _settings;
    private GameObject _credits;
    // Start is called before the first frame update
    void Start()
    {
        InitializeMenu();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void InitializeMenu()
    {
        _playBtn.onClick.AddListener(OnPlayButtonClick);
    }

    private void OnPlayButtonClick()
    {
        print("Starting gaym");
        // Additive loading keeps this scene's objects, so the menu stays visible until something
        // hides it, such as Game's Play listener hiding the object bound as Menu.
        SceneManager.LoadScene("Game", LoadSceneMode.Additive);
        
    }

    private void OnSettingsMenuClick()
    {
        ChangeMenuState(_settings, _menu);
    }
    
    private void OnSettingsBackClick()
    {
        ChangeMenuState(_menu, _settings);
    }

    private void OnCreditsButtonClick()
    {
        ChangeMenuState(_credits, _menu);
    }
    
    private void OnCreditsBackClick()
    {
        ChangeMenuState(_menu, _credits);
    }

    private void OnQuitButtonClick()
    {
        print("Livaem");
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }
    private void ChangeMenuState(GameObject objToOn, GameObject objToOff)
    {
        // The target panel is shown before the current one is hidden.
        objToOn.SetActive(true);
        objToOff.SetActive(false);
    }
}
