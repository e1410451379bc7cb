/*
 * Keeps an ordered list of banner resource names, each wrapped with its position in the list as
 * its idx.
 */
using System.Collections.Generic;
using UnityEngine;

public class BannerBase
{
    public int idx;
    public string rescName;

    public BannerBase(int idx, string rescName)
    {
        this.idx = idx;
        this.rescName = rescName;
    }
}

public class BannerManager : Singleton<BannerManager>
{
    private List<BannerBase> banners = new List<BannerBase>();

    public int Count { get { return banners.Count; } }

    public void Add(string rescName)
    {
        // idx is the count before adding, so the first banner gets 0 and idx always equals its
        // list index.
        banners.Add(new BannerBase(banners.Count, rescName));
    }

    public BannerBase Get(int index)
    {
        // An index at or past Count returns null instead of throwing.
        return index >= Count ? null : banners[index];
    }
}
