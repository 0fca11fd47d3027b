// The host's part, in place of the scene file and Unity's event system: builds the scene, runs each Start,
// then reads commands from standard input, one a line (README.md lists them).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

var canvas = new GameObject("Canvas");
var serial = canvas.AddComponent<SerialController>();
var createTimeButton = canvas.AddComponent<CreateTimeButton>();
var toggle = canvas.AddComponent<ToggleControll>();
var dir = Child("DirPanel", canvas);
var nonDir = Child("NonDirPanel", canvas);
serial.createTimeButton = createTimeButton;
toggle.dirPanel = dir;
toggle.nonDirPanel = nonDir;
createTimeButton.panelAndButtons = new[]
{
    new PanelAndButton { Panel = dir, ButtonGroup = Prefab<DirTimeController>() },
    new PanelAndButton { Panel = nonDir, ButtonGroup = Prefab<NonDirTimeController>() },
};
Engine.scene.Add(canvas);
Engine.Run(0);

for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ');
    var isDir = words.Length > 1 && words[1] == "dir";
    var panel = isDir ? dir : nonDir;
    switch (words[0])
    {
        case "click":
            // A hidden button can't be clicked.
            panel.transform.GetComponentsInChildren<Button>().ElementAtOrDefault(int.Parse(words[2]) * 5 + int.Parse(words[3]))?.onClick.Invoke();
            break;
        case "toggle":
            if (isDir) toggle.SetDirectionMode(words[2] == "on");
            else toggle.SetNonDirectionMode(words[2] == "on");
            break;
        case "send":
            if (isDir) serial.StartSendToArduino_DirMode();
            else serial.StartSendToArduino_NonDirMode();
            break;
        case "wait":
            Engine.Run(float.Parse(words[1]));
            break;
        case "show":
            Show("dir", dir);
            Show("nondir", nonDir);
            break;
    }
}

static void Show(string name, GameObject panel) => Console.WriteLine(name + ":" + (!panel.activeSelf ? " hidden" :
    string.Concat(panel.transform.GetComponentsInChildren<Image>().Select((image, i) => (i % 5 == 0 ? " " : "") + (image.color == Color.red ? "R" : "W")))));

static GameObject Child(string name, GameObject parent)
{
    var child = new GameObject(name);
    child.transform.SetParent(parent.transform);
    return child;
}

// A button group as the prefab holds it: the mode's controller, then five buttons, the clear button first.
static GameObject Prefab<T>() where T : TimeControllerBase
{
    var group = new GameObject(typeof(T).Name);
    group.AddComponent<T>();
    for (int i = 0; i < 5; i++)
    {
        var button = Child("Button" + i, group);
        button.AddComponent<Button>();
        button.AddComponent<Image>();
    }
    return group;
}
