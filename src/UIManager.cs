// 메시지가 뜨는 자리를 들고 있다.
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance = null;

    public GameObject messagePos;

    void Awake()
    {
        Instance = this;
    }
}
