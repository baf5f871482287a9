// 정보창의 장비 슬롯.
using UnityEngine;

public class InfoController : MonoBehaviour
{
    public static InfoController instance = null;

    public UILabel[] equipSlots;

    void Awake()
    {
        instance = this;
    }

    public void ClearAll()
    {
        foreach (UILabel slot in equipSlots)
        {
            slot.text = "";
        }
    }

    public void SetEquipSlot()
    {
        // Only slots with a saved key are written, so the other slots keep their old text unless
        // ClearAll ran first. A saved 42 shows as "42".
        for (int i = 0; i < equipSlots.Length; i++)
        {
            if (EncryptedPlayerPrefs.HasKey("EquipSlot" + i)) //장착된게 있다면
            {
                equipSlots[i].text = "" + EncryptedPlayerPrefs.GetInt("EquipSlot" + i);
            }
        }
    }
}
