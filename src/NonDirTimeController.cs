/*
 * Works like the direction controller, but a click on button n lights buttons 1 through n and
 * stores the pattern in SerialController's nonDirectRecv slot for this step.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonDirTimeController : TimeControllerBase
{
    protected override void TaskOnClick(int buttonNo)
    {
        char[] c = new char[4] { '0', '0', '0', '0' };

        if (buttonNo > 0)
        {
            for (int i = 1; i < 5; i++)
            {
                // Every position up to the clicked one is set, so button 3 gives "1110" and button
                // 4 gives "1111".
                if (i <= buttonNo)
                {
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

        serialScript.nonDirectRecv[time] = new string(c);

    }
}
