/*
 * Waits until MainMenuController.instance exists, measures the UI camera's visible width in world
 * units, and then lays the buttons out left to right. The outer margins are fixed and the gaps
 * between buttons are equal. Each button's width is taken from its lossyScale.x.
 */
using UnityEngine;
using System.Collections;

public class PositionEvenly : MonoBehaviour
{
    public Transform[] buttons;
    public int marginLeft, marginRight;

    private IEnumerator Start()
    {
        while(!MainMenuController.instance)
        {
            yield return null;
        }

        var screenWidth = MainMenuController.instance.UICamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x -
                    MainMenuController.instance.UICamera.ScreenToWorldPoint(Vector3.zero).x;


        var totalWidth = 0f;

        for(var i = 0; i < buttons.Length; ++i)
        {
            totalWidth += buttons[i].lossyScale.x;
        }

        // Example: a width of 20, three buttons of width 2 and both margins 1 give (20-6-2)/2 = 6.
        // Starting from currentx = -9, the centres land at -8, 0 and 8, and the right edge ends at
        // 9.
        var interMargin = (screenWidth - totalWidth - marginLeft - marginRight) / (buttons.Length - 1);
        var currentx = -screenWidth/2 + marginLeft;

        for(var i = 0; i < buttons.Length; ++i)
        {
            Debug.Log(string.Format("[PositionEvenly] interMargin: {0}, currentx: {1}, totalWidth: {2}", interMargin, currentx, totalWidth));
            var tmpPos = buttons[i].position;

            currentx += buttons[i].lossyScale.x / 2;
            tmpPos.x = currentx;
            currentx += interMargin + buttons[i].lossyScale.x / 2;

            buttons[i].position = tmpPos;
        }
    }
}
