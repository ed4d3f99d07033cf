/*
 * Lists the withdraw options. Each time the object is enabled, it fetches the wallet from the
 * server and rebuilds one cloned item per option. selectId is copied into every item, so after
 * selectId changes, updateItem has each item redraw with its stored data.
 */
using UnityEngine;

/// <summary>
/// 我的钱包: one item per withdraw option of the server.
/// </summary>
public class MyWalletControl : MonoBehaviour
{
    public GameObject item; //item布局
    public int selectId; //选中的提现项

    void OnEnable()
    {
        HttpTool.Instance._Get<MyWalletData>(NetConfig.URL_MY_WALLET, null, (result) =>
        {
            if (result != null)
            {
                initData(result);
            }
        }, (code, mes) =>
        {
        });
    }

    //初始化布局
    public void initData(MyWalletData data)
    {
        // Destroy is deferred to the end of the frame in Unity, so childCount stays fixed while
        // this loop runs.
        for (int i = 0; i < transform.childCount; i++)
        {
            //销毁之前的布局
            Destroy(transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < data.list.Count; i++)
        {
            GameObject itemObject = Instantiate(item, transform);
            // Items are named by index, "0", "1", and so on, in the server's order.
            itemObject.name = i + "";
            itemObject.GetComponent<MyWalletItemControl>().selectId = selectId;
            itemObject.GetComponent<MyWalletItemControl>().updateData(data.list[i]);
        }
    }

    //刷新选中状态
    public void updateItem()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            MyWalletItemControl itemControl = transform.GetChild(i).GetComponent<MyWalletItemControl>();
            itemControl.selectId = selectId;
            // Redraws with the data the item already holds, without a new server request.
            itemControl.updateData(itemControl.data);
        }
    }
}
