using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class click_menu : MonoBehaviour
{
    public void startgame()
    {
        // Loads build index 1, so the game scene must be second in the build list.
        SceneManager.LoadScene(1);
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
