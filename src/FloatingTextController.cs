// 떠오르는 메시지 글자를 만든다.
using UnityEngine;

public class FloatingTextController : MonoBehaviour
{
    public static void CreateFloatingMText(string color, string text, int size, Transform parent)
    {
        GameObject obj = new GameObject("FloatingText");
        obj.transform.parent = parent;
        UILabel label = obj.AddComponent<UILabel>();
        // The color code goes in front of the text, so "[A3F400]" and "Level Up!" give
        // "[A3F400]Level Up!".
        label.text = color + text;
        label.fontSize = size;
    }
}
