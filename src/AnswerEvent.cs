using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 答题: shows the question fetched from the game server.
/// </summary>
public class AnswerEvent : MonoBehaviour
{
    public Text questionText; //题目
    private string question = "";

    /// <summary>
    /// 获取下一题
    /// </summary>
    public void getQueastion()
    {
        HttpTool.Instance._Get(NetConfig.URL_QUESTION, null, (Dictionary<string, string> result) =>
        {
            question = result["question"];
            questionText.text = question;
        }, (string code, string mes) =>
        {
        });
    }

    /// <summary>
    /// 复活：同一题再答一次
    /// </summary>
    public void recover()
    {
        questionText.text = question;
    }
}
