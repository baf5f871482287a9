// 플레이어 능력치: 저장된 스탯으로 공격력과 체력을 정한다.
using UnityEngine;

public class CharacterAttribute : MonoBehaviour
{
    public int baseAtk = 10;
    public int baseHp = 100;

    void Start()
    {
        getStats();
        GameManager.instance.gamePlay = true; //플레이어가 나오면 게임시작
    }

    public void getStats()
    {
        // Each stat is its base plus its saved level plus its saved mark, and missing keys read 0.
        // Example: Stat0Lv 2 and Stat0LvM 1 give attack 10 + 2 + 1 = 13.
        int atk = baseAtk + EncryptedPlayerPrefs.GetInt("Stat0Lv") + EncryptedPlayerPrefs.GetInt("Stat0LvM");
        int hpMax = baseHp + EncryptedPlayerPrefs.GetInt("Stat1Lv") + EncryptedPlayerPrefs.GetInt("Stat1LvM");

        GameManager.instance.checkpAtkLabel(atk);
        GameManager.instance.checkpHpMax(hpMax);
        GameManager.instance.checkHp(hpMax);
    }
}
