/*
 * Loads GameScenes on left click and sets the shared exit counter to 0 every frame.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadSeane : MonoBehaviour
{
    private IhenControler ihenController;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))  //左クリック
        {
            SceneManager.LoadScene("GameScenes");
        }

        IhenControler.exit = 0;

    }

}
