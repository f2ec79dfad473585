/*
 * Pools floating texts. Each request reuses the first hidden instance in the list, or instantiates
 * the prefab if the list is empty, and places it one unit above the target. When its animation
 * ends, the text hands itself back through RecycleFloatingText.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloatingTextManager : MonoBehaviour
{

    public FloatingText ftPrefab;
    private List<FloatingText> recycledList;

    void Awake()
    {

        recycledList = new List<FloatingText>();

    }
    public void ShowNewFloatingText(string suffix, string symbol, int quantity, Transform tArg)
    {

        // A quantity of zero shows nothing.
        if (quantity == 0)
        {
            return;

        }
        FloatingText ft;
        Vector3 pos = new Vector3(tArg.position.x, tArg.position.y + 1f, tArg.position.z);
        // For example, symbol "+", quantity 5 and suffix "Wood" give "+5 Wood".
        string txt = symbol + quantity + " " + suffix;
        float scaleNum = 0.01f;

        if (recycledList.Count > 0)
        {
            ft = recycledList[0];
            recycledList.RemoveAt(0);
            ft.transform.position = pos;
            ft.gameObject.SetActive(true);
        }
        else
        {
            ft = Instantiate(ftPrefab, pos, Quaternion.identity);

        }
        ft.transform.localScale = new Vector3(scaleNum, scaleNum, scaleNum);
        ft.Show(txt, this);
    }

    public void RecycleFloatingText(FloatingText ft)
    {
        ft.gameObject.SetActive(false);
        recycledList.Add(ft);
    }
}
