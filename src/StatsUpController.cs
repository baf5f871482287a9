// 스탯창: 항목마다 이름, 레벨, 각인값을 보여준다.
using Game;
using UnityEngine;

public class StatsUpController : MonoBehaviour
{
    public UILabel[] statLabels;

    public void ReLoad()
    {
        // Line i shows the item's name, its saved level and its mark; for example, HP with 3 and 2
        // gives "HP Lv 3 (+2)".
        for (int i = 0; i < StatManager.INSTANCE.GetItemsCount(); i++)
        {
            statLabels[i].text = StatManager.INSTANCE.items[i] +
                " Lv " + EncryptedPlayerPrefs.GetInt("Stat" + i + "Lv") +
                " (+" + EncryptedPlayerPrefs.GetInt("Stat" + i + "LvM") + ")";
        }
    }
}
