// 씬이 넘겨준 이펙트 오브젝트들을 번호로 꺼내 쓴다.
using UnityEngine;

public class Pool : MonoBehaviour
{
    public static Pool instance = null;

    public GameObject[] objects;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Hands out the pooled object itself: a second call with the same index moves the same object.
    /// </summary>
    public GameObject Activate(int index, Vector3 position, Quaternion rotation)
    {
        GameObject obj = objects[index];
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }
}
