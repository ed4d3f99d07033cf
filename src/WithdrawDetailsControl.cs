/*
 * Shows a paged withdrawal history: each enable restarts at page 1, lastPage and nextPage move
 * within 1 to pageCount, and every page change requests size records from the server and rebuilds
 * the child rows from the response.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class WithdrawDetailsControl : MonoBehaviour
{
    public GameObject item; //item布局
    public int size = 5;         //每次获取数量
    public Text pageNumber; //页数
    public int page;  //当前页数
    public int pageCount;  //总页数
    private int shownPage; //列表显示的页数
    void OnEnable()
    {
        page = 1;
        getWithdrawDetailsList();
    }

    //获取提现明细列表
    public void getWithdrawDetailsList()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("page", page);
        data.Add("size", size);
        HttpTool.Instance._Get<WithdrawDetailData>(NetConfig.URL_WD_HISTORY, data, (result) =>
        {
            if (result != null)
            {
                pageCount = result.count;
                // Recording the last loaded page lets a failed nextPage from 2 to 3 put page back
                // to 2.
                shownPage = page;
                initData(result);
            }
        }, (code, mes) =>
        {
            // A failed request puts page back to the page the list shows.
            page = shownPage;
        });
    }
    //初始化布局
    public void initData(WithdrawDetailData data)
    {
        // Destroy takes effect at frame end, so childCount stays fixed during this loop and every
        // old row is removed.
        for (int i = 0; i < transform.childCount; i++)
        {
            //销毁之前的布局
            Destroy(transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < data.list.Count; i++)
        {
            GameObject itemObject = Instantiate(item, transform);
            itemObject.name = i + "";
            itemObject.GetComponent<WithdrawDetailItemControl>().updateData(data.list[i]);
        }
        if (data.list.Count > 0)
        {
            pageNumber.text = page + " / " + pageCount;
        }
        else
        {
            // An empty list shows 0 as the current page.
            pageNumber.text = 0 + " / " + pageCount;
        }

    }
    //上个page
    public void lastPage()
    {
        if (page > 1)
        {
            page--;
            getWithdrawDetailsList();
        }
    }
    //下个page
    public void nextPage()
    {
        // pageCount is 0 until the first response arrives, so nextPage does nothing before then.
        if (page < pageCount)
        {
            page++;
            getWithdrawDetailsList();
        }
    }


}
