// 인벤토리 창.
using UnityEngine;

public class InventoryController : MonoBehaviour
{
}
