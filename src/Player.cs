using UnityEngine;

public class Player : SingletonComponent<Player>
{
    public GameObject[] clothes; // 옷 오브젝트 (0 기본, 1 경비, 2 요리사, 3 여자, 4 안경)

    public void ChageClothes(int clothesNum)
    {
        for (int i = 0; i < clothes.Length; i++)
        {
            clothes[i].SetActive(i == clothesNum);
        }
    }
}
