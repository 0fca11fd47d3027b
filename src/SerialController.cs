using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO.Ports;

public class SerialController : MonoBehaviour
{
    public CreateTimeButton createTimeButton;
    public SerialPort sp = new SerialPort("/dev/cu.usbserial-AI0443U0", 9600);

    /// <summary>
    /// 16 steps of 4 characters each; the pattern is sent as one 64-character string.
    /// </summary>
    public string[] nonDirectRecv = new string[16];
    public string[] directRecv = new string[16];
    int nowTime;
    int sent;

    // Start is called before the first frame update
    void Start()
    {
        nowTime = 0;
        sp.ReadTimeout = 1000;
        // Every step starts as "0000" so the first send never contains nulls.
        for (int i = 0; i < 16; i++)
        {
            nonDirectRecv[i] = ("0000");
            directRecv[i] = ("0000");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartSendToArduino_DirMode()
    {
        StartCoroutine("DelayForSeconds_DirMode");
    }

    /// <summary>
    /// Each pass either opens the port or sends the pattern once, then waits one step interval and
    /// starts itself again.
    /// </summary>
    IEnumerator DelayForSeconds_DirMode()
    {
        // The exchange order is: send the start marker, wait for a reply line, send the pattern,
        // then read a second line.
        if (sp.IsOpen == true)
        {
            //向Arduino传送字符信息
            sp.Write("Start Sending...");

            string str;
            // ReadLine blocks the main thread until a newline arrives or the port times out after 1 s.
            str = sp.ReadLine();

            print("Recv: " + str);

            sp.Write(string.Join("", directRecv));

            //利用ReadLine()方法读取,ReadLine()方法会返回一个string类型。
            str = sp.ReadLine();

            if (str != string.Empty)
            {
                print("Recv: " + str);
                // The port closes after a non-empty second reply, and sent = 1 keeps the else
                // branch from reopening it.
                sp.Close();
                sent = 1;
            }
        }
        else
        {
            // Opening only happens while sent is 0, so the port is opened on one pass and data is
            // sent on the next.
            if (sent == 0)
            {
                //如果尚未接通,就連通串口
                sp.Open();
                print("serial open!");
            }
        }

        yield return new WaitForSeconds(createTimeButton.delayTime);
        StartCoroutine("DelayForSeconds_DirMode");
    }

    public void StartSendToArduino_NonDirMode()
    {
        StartCoroutine("DelayForSeconds_NonDirMode");
    }

    IEnumerator DelayForSeconds_NonDirMode()
    {
        if (sp.IsOpen == true)
        {
            //向Arduino传送字符信息
            sp.Write("Start Sending...");

            string str;
            str = sp.ReadLine();

            print("Recv: " + str);

            // Same exchange as single-channel mode, but the cumulative array is sent instead.
            sp.Write(string.Join("", nonDirectRecv));

            //利用ReadLine()方法读取,ReadLine()方法会返回一个string类型。
            str = sp.ReadLine();

            if (str != string.Empty)
            {
                print("Recv: " + str);
                sp.Close();
                sent = 1;
            }
        }
        else
        {
            if (sent == 0)
            {
                //如果尚未接通,就連通串口
                sp.Open();
                print("serial open!");
            }
        }

        yield return new WaitForSeconds(createTimeButton.delayTime);
        StartCoroutine("DelayForSeconds_NonDirMode");
    }
}
