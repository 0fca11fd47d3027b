/*
 * Base for a step's button group: it finds the SerialController on the object named Canvas and
 * sends each of the first five child buttons to TaskOnClick with its index.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeControllerBase : MonoBehaviour
{
    protected SerialController serialScript;
    /// <summary>
    /// Step index into the pattern arrays, assigned by CreateTimeButton when the group is spawned.
    /// </summary>
    public int time;
    protected Button[] buttons = new Button[5];
    // Use this for initialization
    void Start()
    {
        serialScript = GameObject.Find("Canvas").GetComponent<SerialController>();

        buttons = GetComponentsInChildren<Button>();

        buttons[0].onClick.AddListener(() => TaskOnClick(0));
        buttons[1].onClick.AddListener(() => TaskOnClick(1));
        buttons[2].onClick.AddListener(() => TaskOnClick(2));
        buttons[3].onClick.AddListener(() => TaskOnClick(3));
        buttons[4].onClick.AddListener(() => TaskOnClick(4));
    }

    protected virtual void TaskOnClick(int buttonNo)
    {
        
    }
}
