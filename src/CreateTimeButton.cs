using UnityEngine;

[System.Serializable]
public struct PanelAndButton
{
    public GameObject Panel;
    public GameObject ButtonGroup;
}

public class CreateTimeButton : MonoBehaviour
{
    [Header("產生按鈕設置")]
    public PanelAndButton[] panelAndButtons;

    [Header("每秒的間隔")]
    public int intervalPerSecond = 2;
    public int buttonNum
    {
        // 8 steps per panel times the interval, at most the 16 entries of the pattern arrays in
        // SerialController; the default of 2 gives 16 buttons.
        get { return System.Math.Min(8 * intervalPerSecond, 16); }
    }
    public float delayTime
    {
        // Seconds per step; 2 steps per second gives 0.5 s between sends.
        get { return (1.0f / intervalPerSecond); }
    }

    // Start is called before the first frame update
    void Start()
    {
        CreateButton();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void CreateButton()
    {
        for (int i = 0; i < panelAndButtons.Length; i++)
        {
            for (int j = 0; j < buttonNum; j++)
            {
                var obj = Instantiate(panelAndButtons[i].ButtonGroup,
                    panelAndButtons[i].Panel.transform) as GameObject;
                var script = obj.GetComponent<TimeControllerBase>();
                // Each spawned group gets its step index j, which it later uses to index the
                // pattern array.
                script.time = j;            
            }
        }
    }
}
