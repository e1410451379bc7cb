using UnityEngine;
using Xunit;

// The three modes' scenes (QuickMatchScene, EventModeScene, ChallengeScene) stay out of the build
// until the network, main UI and account parts land; these tests drive what of them is built.
public class ModesTests
{
    class RoomPartUI : UIBase { }

    // J16: the quick match scene is loaded with a state as its sub-scene; the protocol takes the
    // friend match's lineup change for a friend match by that number, and a random match's loading
    // not; the mode select's parts open the prepare screen of the mode with the same number.
    [Fact]
    public void QuickMatchFriendLineupChangeIsTheFriendSubSceneAndModesKeepTheirNumbers()
    {
        Assert.Equal((int)AppScene.SubScene.QuickMatch_Friend, (int)QuickMatch.QuickMatchState.Friend_ChangeLineup);
        Assert.NotEqual((int)AppScene.SubScene.QuickMatch_Friend, (int)QuickMatch.QuickMatchState.Random_Loading);
        Assert.Equal(QuickMatchMode.VS_Random, (QuickMatchMode)(int)QuickMatchSubScene.Type.Match_vsUser);
        Assert.Equal(QuickMatchMode.VS_Friend, (QuickMatchMode)(int)QuickMatchSubScene.Type.Match_vsFriend);
    }

    // J18: the championship room's screen is made hidden until the room's info arrives, then shown
    // in the same slot, and hidden again when the room is left.
    [Fact]
    public void EventModePartScreenIsMadeHiddenThenShownInItsSlotAndHiddenOnLeaving()
    {
        EventModeSceneUI sceneUI = new GameObject("EventModeSceneUI").AddComponent<EventModeSceneUI>();
        sceneUI.Init();

        RoomPartUI room = sceneUI.ActiveSubSceneUI<RoomPartUI>(EventModeSceneUI.UIType.ChampionshipRoom, false);
        Assert.False(room.isActive);
        Assert.Same(room, sceneUI.ActiveSubSceneUI<RoomPartUI>(EventModeSceneUI.UIType.ChampionshipRoom));
        Assert.True(room.isActive);
        Assert.Null(sceneUI.At((int)EventModeSceneUI.UIType.ChampionshipLobby));

        sceneUI.InactiveSubSceneUI<RoomPartUI>(EventModeSceneUI.UIType.ChampionshipRoom);
        Assert.False(room.isActive);
    }
}
