using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiKitTests
{
    public UiKitTests() { TestWorld.Reset(); }

    [Fact]
    public void ActionTimerFiresOnceUnlessItRepeats()
    {
        int once = 0, repeat = 0;
        var single = new ActionTimer(60, () => once++);
        var again = new ActionTimer(60, () => repeat++, true);
        single.Action();
        Assert.Equal(0, once);                      // a minute is left

        single.remainTimer.Active(0);               // the minute is up
        again.remainTimer.Active(0);
        single.Action(); single.Action();
        again.Action(); again.Action();
        Assert.Equal(1, once);                      // disarmed after firing
        Assert.Equal(1, repeat);                    // re-armed for another minute
        Assert.False(single.isExpire);
        Assert.True(again.remainTimer.totalSeconds > 59);
    }

    [Fact]
    public void PoolGivesBackTheRowsUnderAParentAndReusesThem()
    {
        var prefab = new GameObject("row");
        var host = new GameObject("list");
        var content = new GameObject("content");
        GameObjectPool pool = GameObjectPool.MakeComponent(host, prefab, 2, 1);

        var first = new List<GameObject> { pool.AddChild(content), pool.AddChild(content), pool.AddChild(content) };
        Assert.Equal(3, content.transform.childCount);

        pool.Remove(content);
        Assert.Equal(0, content.transform.childCount);
        Assert.All(first, go => Assert.False(go.activeSelf));

        // The third row was made by one step past the first two; nothing new is made now.
        GameObject again = pool.AddChild(content);
        Assert.Contains(again, first);
        Assert.True(again.activeSelf);
    }

    [Fact]
    public void InfiniteScrollRenumbersItsRowsFromTheScrollPosition()
    {
        var scroll = new GameObject("scroll").AddComponent<InfiniteScrollRect>();
        scroll.content = new GameObject("content").AddComponent<RectTransform>();
        for (int i = 0; i < 3; i++)
            new GameObject("row" + i).AddComponent<RectTransform>().SetParent(scroll.content);

        var updated = new List<int>();
        scroll.OnStart(3, 10);
        scroll.onItemUpdated.AddListener((row, index) => updated.Add(index));

        scroll.verticalNormalizedPosition = 0f;     // bottom: the last three of ten
        Assert.Equal(new[] { 7, 8, 9 }, updated);

        updated.Clear();
        scroll.verticalNormalizedPosition = 0.5f;   // halfway through the seven first positions
        Assert.Equal(new[] { 4, 5, 6 }, updated);
    }

    // The reward box (a growth mission's reward, a versus result's): the exp page counts from its
    // start exp to its end one once the prefab starts it, a touch goes on to the level-up page and
    // then to the mission page, each taking a touch only once its item's animation has played, and
    // the last touch closes the box, calling its onClose.
    [Fact]
    public void RewardBoxGoesThroughItsPagesToItsClose()
    {
        TestWorld.Started();
        Engine.ThrowExceptions = true;
        Singleton<UserInfo>.Inst.account.accountExp = 5510;                 // level 6, from 5490 (level 5)
        RewardEffectBoxUI.SetInfo info = RewardEffectBoxUI.setInfo;
        info.expSetInfo.startExp = 0;
        info.expSetInfo.endExp = 20;
        info.expSetInfo.prevExp = 5490;
        info.expSetInfo.startLevel = 5;
        info.expSetInfo.endLevel = 6;
        info.expSetInfo.Apply();
        info.SetLevelUp();
        info.missionSetInfo.type = RewardEffectBoxUI.Type.MissionReward;
        info.missionSetInfo.Add(new ItemUnitEx(1, 500));
        info.startType = RewardEffectBoxUI.Type.Exp;
        bool closed = false;
        RewardEffectBoxUI box = RewardEffectBoxUI.Open(info, () => closed = true);
        RewardExpUI exp = box.GetComponentInChildren<RewardExpUI>();
        RewardItemUI levelUp = box.transform.Find("uiLevelUp").GetComponent<RewardItemUI>(), mission = box.transform.Find("uiMission").GetComponent<RewardItemUI>();

        exp.OnStartState();
        Assert.Equal("0", exp.transform.Find("label_Exp").GetComponent<Text>().text);
        for (int i = 0; i < 150 && !levelUp.gameObject.activeInHierarchy; i++)
        {
            Engine.Frame();
            if (exp.transform.Find("label_Exp").GetComponent<Text>().text == "20") exp.OnClickTouch();
        }
        Assert.True(levelUp.gameObject.activeInHierarchy);
        foreach (RewardItemUI page in new[] { levelUp, mission })
        {
            Assert.True(page.gameObject.activeInHierarchy);
            page.OnClickTouch();                                            // its item still coming in
            Assert.True(page.gameObject.activeInHierarchy);
            for (int i = 0; i < 40; i++) Engine.Frame();
            page.OnClickTouch();
            Assert.False(page.gameObject.activeInHierarchy);
        }
        Assert.True(closed);
        Assert.False(box.gameObject.activeSelf);
    }

    // The growth mission guide stays hidden while no growth mission is under way (none loaded yet).
    [Fact]
    public void MissionGuideStaysHiddenWithNoGrowthMissionUnderWay()
    {
        TestWorld.Started();
        MissionGuideUI.Active();
        Assert.False(MissionGuideUI.instance.isActive);
    }

    // A main UI that reports itself invalid is destroyed before SettingUI makes the next one, and
    // the shared screens are made again under the new one.
    [Fact]
    public void SettingUIReplacesAnInvalidMainUIAndItsScreens()
    {
        TestWorld.Started();
        UIManager old = UIManager.uiMainMgr;
        typeof(UIManager).GetField("uiBases", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(old, null);
        MainUI.SettingUI();
        Engine.Frame();
        Assert.False(old);
        Assert.True(MainTopUI.instance && MainTopUI.instance.transform.root == UIManager.uiMainMgr.transform);
    }

    // A tweener played once with two entries of different lengths tells its end once, when the
    // longer has ended, and plays until then.
    [Fact]
    public void TweenerPlayedOnceEndsOnceWhenItsLongestEntryHas()
    {
        var tweener = new GameObject("tweener").AddComponent<Unit.UnitTweener>();
        foreach (float duration in new[] { 0.5f, 1f })
            tweener.tweenList.Add(new Unit.UnitTweener.TweenData { target = new GameObject("target").AddComponent<RectTransform>(), vecTo = Vector3.one, duration = duration });
        var ends = new List<bool>();
        tweener.onTweenComplete.AddListener(ends.Add);

        tweener.PlayForward();
        Engine.Frames(20);                          // 2/3 s: the short entry has ended
        Assert.True(tweener.isPlaying);
        Assert.Empty(ends);
        Engine.Frames(20);
        Assert.False(tweener.isPlaying);
        Assert.Equal(new[] { true }, ends);
    }

    [Fact]
    public void SoundBreakStopsOnlyOneShotSoundsAndVolumeFollowsTheGroupVolume()
    {
        var sounds = new TSoundManager<CheerSoundType>();
        Assert.True(sounds.Initialize(new GameObject("Cheer"), EqualityComparer<CheerSoundType>.Default));
        sounds.Add(CheerSoundType.Hit_Home, new AudioClip(), 0.8f, true);
        sounds.Add(CheerSoundType.Homerun_Home, new AudioClip(), 1f, true);

        sounds.Play(CheerSoundType.Hit_Home, false);
        sounds.Play(CheerSoundType.Homerun_Home, true);
        sounds.Break();
        Assert.True(sounds.IsPlaying(CheerSoundType.Hit_Home));
        Assert.False(sounds.IsPlaying(CheerSoundType.Homerun_Home));

        sounds.SetVolume(0.5f);
        Assert.Equal(0.4f, sounds.goRoot.transform.Find("Hit_Home").GetComponent<AudioSource>().volume, 3);
    }
}
