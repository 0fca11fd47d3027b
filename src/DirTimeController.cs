/*
 * Turns a click on one of a step's five buttons into a four-character pattern with at most one
 * '1', and stores it in SerialController's directRecv slot for this step.
 */
using UnityEngine;
using UnityEngine.UI;

public class DirTimeController : TimeControllerBase
{

    // Update is called once per frame
    void Update()
    {

    }

    protected override void TaskOnClick(int buttonNo)
    {
        char[] c = new char[4] { '0', '0', '0', '0' };

        if (buttonNo > 0)
        {
            for (int i = 1; i < 5; i++)
            {
                if (i == buttonNo)
                {
                    // Only the clicked button's position is set, so button 3 gives "0010". Button
                    // 0 leaves all four at "0000" and whitens every button.
                    c[i - 1] = '1';
                    buttons[i].GetComponent<Image>().color = Color.red;
                }

                else
                {
                    buttons[i].GetComponent<Image>().color = Color.white;
                }
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                buttons[i].GetComponent<Image>().color = Color.white;
            }
        }

        serialScript.directRecv[time] = new string(c);
    }
}
