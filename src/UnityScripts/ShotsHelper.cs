/*
 * Displays the remaining shot count in a TextMesh through a static method, which silently does
 * nothing until an instance has run Awake.
 */
using UnityEngine;

public class ShotsHelper : MonoBehaviour
{
    static ShotsHelper _instance;

    public TextMesh numText;

    void Awake()
    {
        _instance = this;
    }

    public static void UpdateShotsLeft(int shots)
    {
        if(_instance == null)
        {
            return;
        }

        _instance.numText.text = "Shots: " + shots;
    }
}
