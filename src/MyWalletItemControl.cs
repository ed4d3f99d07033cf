/*
 * Draws one withdrawal option in the wallet list and, when clicked, makes it the selection on the
 * my_wallet object, which is then asked to update its items.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;

public class MyWalletItemControl : MonoBehaviour
{
    public Image myWalletItem; //item 背景
    public Image myWalletTagBg; //item 标签背景
    public Text myWalletItemNumber; //item 数字
    public Text myWalletItemTagText; //item 标签 
    public TaskData itemData; //item 数据
    public Sprite[] bgImages; //背景图
    public MyWalletData.Withdraw data;
    public int selectId;
    public void updateData(MyWalletData.Withdraw data)
    {
        // The entry matching selectId gets the second background and white text; every other entry
        // gets the first background and the brown tint.
        if (data.id != selectId)
        {
            myWalletItem.sprite = bgImages[0];
            this.myWalletItemNumber.color = new Color32(188, 135, 91, 255);
        }
        else
        {
            myWalletItem.sprite = bgImages[1];
            this.myWalletItemNumber.color = new Color32(255, 255, 255, 255);

        }
        myWalletItemNumber.text = data.cashStr + data.unit;
        if (!data.text.Equals(""))
        {
            myWalletItemTagText.text = data.text;
            myWalletTagBg.gameObject.SetActive(true);
        }
        else
        {
            myWalletTagBg.gameObject.SetActive(false);

        }
        // Stored so itemClick can read the id; a click before any updateData call finds data
        // unset.
        this.data = data;
    }
    public void itemClick()
    {
        GameObject.Find("my_wallet").GetComponent<MyWalletControl>().selectId = data.id;
        GameObject.Find("my_wallet").GetComponent<MyWalletControl>().updateItem();
    }
}
