/// <summary>
/// Groups table singletons into named sets and passes each one's Inst to
/// TableManager.Inst.Register, one call per table, in the order written. The class holds no state
/// of its own, and every method is a fixed list of Register calls. Which tables get registered
/// therefore depends only on which of these methods a caller runs. Order inside a method matters
/// where one table uses another while loading, as with PlayTypeSettingTBL ahead of
/// QuickMatchPlayTypeOptionTBL. A few tables are listed in more than one group, so each of those
/// groups registers them without needing the other.
/// </summary>
public static class TableRegister
{
    /// <summary>
    /// Registers the tables that carry no mode prefix: text styling, the string tables, items,
    /// broadcast, message and mail types, account selection at login, player definitions and card
    /// resources, shop, friend and condition definitions, and asset bundle loading.
    /// </summary>
    public static void OnCommonTBLs()
    {
        TableManager.Inst.Register(ContentsColorTBL.Inst);
        TableManager.Inst.Register(ContentsShadowTBL.Inst);
        TableManager.Inst.Register(ContentsGradientTBL.Inst);
        TableManager.Inst.Register(ContentsOutLineTBL.Inst);
        TableManager.Inst.Register(TextUIEffectTBL.Inst);
        // StringTBL, StringPlayerTBL and StringTipTBL are registered together here.
        // ChallengeAchievementStringTBL is registered separately, in OnChallengeTBLs.
        TableManager.Inst.Register(StringTBL.Inst);
        TableManager.Inst.Register(StringPlayerTBL.Inst);
        TableManager.Inst.Register(StringTipTBL.Inst);
        TableManager.Inst.Register(CommonSlangTBL.Inst);
        TableManager.Inst.Register(ServerAlertStringTBL.Inst);
        // ItemTBL is registered here, ahead of ItemKindTBL and ItemCategoryTBL further down the
        // list. The item tables are not next to each other.
        TableManager.Inst.Register(ItemTBL.Inst);
        TableManager.Inst.Register(CommonBroadCastTBL.Inst);
        TableManager.Inst.Register(CommonMessageTBL.Inst);
        TableManager.Inst.Register(CommonMailTypeTBL.Inst);
        TableManager.Inst.Register(LoginAccountSelectTBL.Inst);
        // Player definitions are split across groups: class and kind are registered here, while
        // pitch, position ID, parts item, tendency and position grade are registered in
        // OnMatchTBLs.
        TableManager.Inst.Register(PlayerDefineClassTBL.Inst);
        TableManager.Inst.Register(PlayerDefineKindTBL.Inst);
        TableManager.Inst.Register(PlayerCardResouceTBL.Inst);
        TableManager.Inst.Register(PlayerCardConditionResourceTBL.Inst);
        TableManager.Inst.Register(PlayerExpTBL.Inst);
        TableManager.Inst.Register(PlayerCardEffectTBL.Inst);
        TableManager.Inst.Register(ShopIntroTBL.Inst);
        TableManager.Inst.Register(ShopTagTBL.Inst);
        TableManager.Inst.Register(ShopKindTBL.Inst);
        TableManager.Inst.Register(ShopCategoryTBL.Inst);
        TableManager.Inst.Register(ItemKindTBL.Inst);
        TableManager.Inst.Register(EquipListTBL.Inst);
        TableManager.Inst.Register(ItemCategoryTBL.Inst);
        TableManager.Inst.Register(FriendDefineTBL.Inst);
        TableManager.Inst.Register(ConditionCommonDefineTBL.Inst);
        TableManager.Inst.Register(AssetBundleLoadTBL.Inst);
    }

    /// <summary>
    /// Registers the account-side user tables: level, skin list and skin time, emblem list, the
    /// team and define settings, the new-account gift, and the four mastery tables. UserSkinKindTBL
    /// and UserEmblemKindTBL are not in this group; they are registered from OnMatchTBLs.
    /// </summary>
    public static void OnAccountTBLs()
    {
        TableManager.Inst.Register(UserLevelTBL.Inst);
        TableManager.Inst.Register(UserSkinListTBL.Inst);
        TableManager.Inst.Register(UserSkinTimeTBL.Inst);
        // The emblem list is registered here. Its kind table, whose rows map each kind to a name
        // string TID, is registered in OnMatchTBLs.
        TableManager.Inst.Register(UserEmblemListTBL.Inst);
        TableManager.Inst.Register(UserSettingTeamTBL.Inst);
        TableManager.Inst.Register(UserSettingDefineTBL.Inst);
        TableManager.Inst.Register(NewAccountCreateGiftTBL.Inst);
        TableManager.Inst.Register(UserMasteryListTBL.Inst);
        TableManager.Inst.Register(UserMasterySkillTBL.Inst);
        TableManager.Inst.Register(UserMasteryStepTBL.Inst);
        TableManager.Inst.Register(UserMasteryResetTBL.Inst);
    }

    /// <summary>
    /// Registers the quick match tables: teams and lineups, event teams and lineups, schedule,
    /// common and default options, then one table per option (play type, weather, time, stadium),
    /// uniforms, player info and statistics.
    /// </summary>
    public static void OnQuickMatchTBLs()
    {
        TableManager.Inst.Register(QuickMatchTeamTBL.Inst);
        TableManager.Inst.Register(QuickMatchTeamLineupTBL.Inst);
        TableManager.Inst.Register(QuickMatchEventTeamTBL.Inst);
        TableManager.Inst.Register(QuickMatchEventTeamLineupTBL.Inst);
        TableManager.Inst.Register(QuickMatchScheduleTBL.Inst);
        TableManager.Inst.Register(QuickMatchCommonDefineTBL.Inst);
        TableManager.Inst.Register(QuickMatchDefaultOptionTBL.Inst);
        TableManager.Inst.Register(PlayTypeSettingTBL.Inst);    // before the play type options, whose rule codes it converts as they load
        TableManager.Inst.Register(QuickMatchPlayTypeOptionTBL.Inst);
        TableManager.Inst.Register(QuickMatchWeatherOptionTBL.Inst);
        TableManager.Inst.Register(QuickMatchTimeOptionTBL.Inst);
        TableManager.Inst.Register(QuickMatchStadiumOptionTBL.Inst);
        TableManager.Inst.Register(QuickMatchTeamUniformListTBL.Inst);
        TableManager.Inst.Register(QuickMatchPlayerinfoTBL.Inst);
        TableManager.Inst.Register(QuickMatchStatisticsTBL.Inst);
    }

    /// <summary>
    /// Registers the MyClub tables and also, from SeasonDefineTBL on, the Season tables. Every
    /// Season-prefixed table appears only in this method, so they are registered only when it runs.
    /// </summary>
    public static void OnMyClubTBLs()
    {
        TableManager.Inst.Register(MyClubCommonDefineTBL.Inst);
        TableManager.Inst.Register(MyClubLineupDefineTBL.Inst);
        TableManager.Inst.Register(MyClubCreateTeamTBL.Inst);
        TableManager.Inst.Register(MyClubCreateTeamLineupTBL.Inst);
        TableManager.Inst.Register(MyClubTeamResourceTBL.Inst);
        TableManager.Inst.Register(MyClubPlacementMatchTeamTBL.Inst);
        TableManager.Inst.Register(MyClubHeadCoachKindTBL.Inst);
        TableManager.Inst.Register(MyClubHeadCoachCostTBL.Inst);
        TableManager.Inst.Register(MyClubHeadCoachEffectTBL.Inst);
        TableManager.Inst.Register(MyClubHeadCoachStatTBL.Inst);
        TableManager.Inst.Register(MyClubHeadCoachGradeTBL.Inst);
        TableManager.Inst.Register(MyClubUniformPatchEffectTBL.Inst);
        TableManager.Inst.Register(MyClubUniformPatchStatTBL.Inst);
        TableManager.Inst.Register(MyClubStaffConstTBL.Inst);
        TableManager.Inst.Register(MyClubInventoryTBL.Inst);
        TableManager.Inst.Register(MyClubEXPIncreaseTBL.Inst);
        TableManager.Inst.Register(MyClubInjuryRecoveryProbTBL.Inst);
        TableManager.Inst.Register(MyClubTrainerTBL.Inst);
        TableManager.Inst.Register(MyClubTutoringTBL.Inst);
        TableManager.Inst.Register(MyClubPlayerSkillListTBL.Inst);
        TableManager.Inst.Register(MyClubMentoringTBL.Inst);
        // PlayerMyClubTBL sits among the MyClub tables rather than with PlayerTBL in OnMatchTBLs.
        TableManager.Inst.Register(PlayerMyClubTBL.Inst);
        TableManager.Inst.Register(MyClubPlayerPromteDefineTBL.Inst);
        TableManager.Inst.Register(MyClubPromoteTBL.Inst);
        TableManager.Inst.Register(MyClubTrainingTBL.Inst);
        TableManager.Inst.Register(MyClubTrainingStatTBL.Inst);
        TableManager.Inst.Register(MyClubCardTreeTBL.Inst);
        TableManager.Inst.Register(MyClubHeadCoachCardResouceTBL.Inst);
        TableManager.Inst.Register(MyClubPointChangeTBL.Inst);
        TableManager.Inst.Register(MyClubVersusGradePointTBL.Inst);
        TableManager.Inst.Register(MyClubVersusKindInningTBL.Inst);
        TableManager.Inst.Register(MyClubVersusWeeklyResultGradeTBL.Inst);
        TableManager.Inst.Register(MyClubVersusWeeklyResultRankTBL.Inst);
        TableManager.Inst.Register(MyClubFarmPlayerSlotTBL.Inst);
        TableManager.Inst.Register(MyClubFarmPlayerProbTBL.Inst);
        // Auction tables follow: search filters, skill and basic prices, register commission, and
        // hot issue schedule and type.
        TableManager.Inst.Register(MyClubAuctionSearchTBL.Inst);
        TableManager.Inst.Register(MyClubAuctionTeamSearchTBL.Inst);
        TableManager.Inst.Register(MyClubAuctionSkillBasicPriceTBL.Inst);
        TableManager.Inst.Register(MyClubAuctionBasicPriceTBL.Inst);
        TableManager.Inst.Register(MyClubAuctionRegisterCommissionTBL.Inst);
        TableManager.Inst.Register(MyClubAuctionKindSearchTBL.Inst);
        TableManager.Inst.Register(MyClubAuctionHotIssueScheduleTBL.Inst);
        TableManager.Inst.Register(MyClubAuctionHotIssueTypeTBL.Inst);
        TableManager.Inst.Register(MyClubCombinationOptionTBL.Inst);
        TableManager.Inst.Register(MyClubPlayerKindCombinatePointTBL.Inst);
        TableManager.Inst.Register(MyClubTrainingCombinatePointTBL.Inst);
        TableManager.Inst.Register(MyClubCombinatePlayerKindProbTBL.Inst);
        TableManager.Inst.Register(MyClubSpecialCombinateProbTBL.Inst);
        // The Season tables run from here to the end of the method. OnLeagueTBLs repeats twelve of
        // these fifteen names with a League prefix instead of Season.
        TableManager.Inst.Register(SeasonDefineTBL.Inst);
        TableManager.Inst.Register(SeasonSpecTBL.Inst);
        TableManager.Inst.Register(SeasonPostSeasonTBL.Inst);
        TableManager.Inst.Register(SeasonSettingDifficultTBL.Inst);
        TableManager.Inst.Register(SeasonGameRewardTBL.Inst);
        TableManager.Inst.Register(SeasonPlayerRewardTBL.Inst);
        TableManager.Inst.Register(SeasonPennantRaceRewardTBL.Inst);
        TableManager.Inst.Register(SeasonPostSeasonRewardTBL.Inst);
        TableManager.Inst.Register(SeasonAwardPointFielderTBL.Inst);
        TableManager.Inst.Register(SeasonAwardPointStarterTBL.Inst);
        TableManager.Inst.Register(SeasonAwardPointRelieferTBL.Inst);
        TableManager.Inst.Register(SeasonHomerunDefineTBL.Inst);
        TableManager.Inst.Register(SeasonHomerunTournamentTBL.Inst);
        TableManager.Inst.Register(SeasonAllStarDefineTBL.Inst);
        TableManager.Inst.Register(SeasonGameMvpPointTBL.Inst);
    }
    /// <summary>
    /// Empty: calling it registers nothing.
    /// </summary>
    public static void OnGameModeCommonTBLs()
    {
    }
    /// <summary>
    /// Registers the two keyword tables, with TodaysKeywordTBL ahead of KeywordListTBL.
    /// </summary>
    public static void OnContentsMatchTBLs()
    {
        TableManager.Inst.Register(TodaysKeywordTBL.Inst);
        TableManager.Inst.Register(KeywordListTBL.Inst);
    }
    /// <summary>
    /// Registers the league tables: team list, lineup and farm players first. Next come the spec,
    /// post season, difficulty, reward, award point, homerun, all-star and MVP point tables, and
    /// the list ends with player info.
    /// </summary>
    public static void OnLeagueTBLs()
    {
        TableManager.Inst.Register(LeagueTeamListTBL.Inst);
        TableManager.Inst.Register(LeagueLineupTBL.Inst);
        TableManager.Inst.Register(LeagueFarmPlayerTBL.Inst);
        TableManager.Inst.Register(LeagueSpecTBL.Inst);
        TableManager.Inst.Register(LeaguePostSeasonTBL.Inst);
        TableManager.Inst.Register(LeagueSettingDifficultTBL.Inst);
        TableManager.Inst.Register(LeaguePlayerRewardTBL.Inst);
        TableManager.Inst.Register(LeaguePennantRaceRewardTBL.Inst);
        TableManager.Inst.Register(LeagueAwardPointFielderTBL.Inst);
        TableManager.Inst.Register(LeagueAwardPointStarterTBL.Inst);
        TableManager.Inst.Register(LeagueAwardPointRelieferTBL.Inst);
        TableManager.Inst.Register(LeagueHomerunDefineTBL.Inst);
        TableManager.Inst.Register(LeagueHomerunTournamentTBL.Inst);
        TableManager.Inst.Register(LeagueAllStarDefineTBL.Inst);
        TableManager.Inst.Register(LeagueGameMvpPointTBL.Inst);
        TableManager.Inst.Register(LeaguePlayerinfoTBL.Inst);
    }
    /// <summary>
    /// Registers seven mission tables (daily, daily change, daily reward, game play, grow group,
    /// grow, reward), followed by the three achievement tables. The grow group table is registered
    /// before the grow table.
    /// </summary>
    public static void OnMissionTBLs()
    {
        TableManager.Inst.Register(MissionDailyTBL.Inst);
        TableManager.Inst.Register(MissionDailyChangeTBL.Inst);
        TableManager.Inst.Register(MissionDailyRewardTBL.Inst);
        TableManager.Inst.Register(MissionGamePlayTBL.Inst);
        TableManager.Inst.Register(MissionGrowGroupTBL.Inst);
        TableManager.Inst.Register(MissionGrowTBL.Inst);
        TableManager.Inst.Register(MissionRewardTBL.Inst);
        TableManager.Inst.Register(AchievementCategoryTBL.Inst);
        TableManager.Inst.Register(AchievementRewardTBL.Inst);
        TableManager.Inst.Register(AchievementTBL.Inst);
    }
    /// <summary>
    /// Registers the championship tables: define, default option, and the inning, entry, cost,
    /// custom result rank and player type option tables.
    /// </summary>
    public static void OnEventModeTBLs()
    {
        TableManager.Inst.Register(ChampionshipDefineTBL.Inst);
        TableManager.Inst.Register(ChampionshipDefaultOptionTBL.Inst);
        TableManager.Inst.Register(ChampionshipInningOptionTBL.Inst);
        TableManager.Inst.Register(ChampionshipEntryOptionTBL.Inst);
        TableManager.Inst.Register(ChampionshipCostOptionTBL.Inst);
        TableManager.Inst.Register(ChampionshipCustomResultRankTBL.Inst);
        TableManager.Inst.Register(ChampionshipPlayerTypeOptionTBL.Inst);
    }
    /// <summary>
    /// Registers the challenge tables. ChallengeTieBreakTBL and ChallengeTieBreakLineupTBL are not
    /// adjacent: the recommend and opponent team tables are registered between them.
    /// </summary>
    public static void OnChallengeTBLs()
    {
        TableManager.Inst.Register(ChallengeContentListTBL.Inst);
        TableManager.Inst.Register(ChallengeContentAttributeTBL.Inst);
        TableManager.Inst.Register(ChallengeAchievementRewardTBL.Inst);
        TableManager.Inst.Register(ChallengeRankRewardTBL.Inst);
        TableManager.Inst.Register(ChallengeMatchRewardTBL.Inst);
        TableManager.Inst.Register(ChallengeDefineTBL.Inst);
        TableManager.Inst.Register(ChallengeUISettingTBL.Inst);
        TableManager.Inst.Register(ChallengeContentStageTBL.Inst);
        TableManager.Inst.Register(ChallengeAchievementStringTBL.Inst);
        TableManager.Inst.Register(ChallengeTieBreakTBL.Inst);
        TableManager.Inst.Register(ChallengeRecommendTeamTBL.Inst);
        TableManager.Inst.Register(ChallengeOpponentTeamTBL.Inst);
        TableManager.Inst.Register(ChallengeTieBreakLineupTBL.Inst);
    }
    /// <summary>
    /// Registers the in-game tables: ball data, teams and uniforms, players and their stats, AI
    /// constants, formations, runner constants, camera, sound and commentators, play, weather and
    /// time settings, stadiums, shaders and parts, and the defensive catch, throw and tag motion
    /// tables. The emblem and skin kind tables at the end are also in this group.
    /// </summary>
    public static void OnMatchTBLs()
    {
        TableManager.Inst.Register(BallDataTBL.Inst);
        TableManager.Inst.Register(TeamGroupTBL.Inst);
        TableManager.Inst.Register(TeamResourceTBL.Inst);
        TableManager.Inst.Register(TeamColorTBL.Inst);
        TableManager.Inst.Register(TeamUniformTBL.Inst);
        TableManager.Inst.Register(UniformListTBL.Inst);
        TableManager.Inst.Register(TeamDivisionTBL.Inst);
        TableManager.Inst.Register(TeamListTBL.Inst);
        TableManager.Inst.Register(PatchListTBL.Inst);
        // PlayerTBL is registered ahead of the per-player ball stat, base record, stat, position,
        // report and condition tables that follow it.
        TableManager.Inst.Register(PlayerTBL.Inst);
        TableManager.Inst.Register(PlayerBallStatTBL.Inst);
        TableManager.Inst.Register(PlayerBaseRecordTBL.Inst);
        TableManager.Inst.Register(PlayerStatTBL.Inst);
        TableManager.Inst.Register(PlayerPositionTBL.Inst);
        TableManager.Inst.Register(PlayerReportBatterTBL.Inst);
        TableManager.Inst.Register(PlayerReportPitcherTBL.Inst);
        TableManager.Inst.Register(PlayerConditionTBL.Inst);
        TableManager.Inst.Register(PlayerDefinePitchTBL.Inst);
        TableManager.Inst.Register(PlayerDefinePositionIdTBL.Inst);
        TableManager.Inst.Register(PlayerDefinePartsItemTBL.Inst);
        TableManager.Inst.Register(PlayerDefineTendencyTBL.Inst);
        TableManager.Inst.Register(PlayerDefinePositionGradeTBL.Inst);
        TableManager.Inst.Register(PartsItemTBL.Inst);
        TableManager.Inst.Register(DefaultCommonTBL.Inst);
        TableManager.Inst.Register(ConditionBuffTBL.Inst);
        TableManager.Inst.Register(CorrectionStatValueTBL.Inst);
        TableManager.Inst.Register(CorrectionStatVSTBL.Inst);
        // Default and Add tables come in pairs for pitcher, batter and defender, and again for
        // runner constants further down.
        TableManager.Inst.Register(DefaultPitcherTBL.Inst);
        TableManager.Inst.Register(AddPitcherTBL.Inst);
        TableManager.Inst.Register(DefaultBatterTBL.Inst);
        TableManager.Inst.Register(AddBatterTBL.Inst);
        TableManager.Inst.Register(DefaultDefenderTBL.Inst);
        TableManager.Inst.Register(AddDefenderTBL.Inst);
        // The AI tables follow: simulation data, five constant tables, the two formation tables,
        // runner condition and situation.
        TableManager.Inst.Register(AISimulationDataTBL.Inst);
        TableManager.Inst.Register(AIDefenseConstTBL.Inst);
        TableManager.Inst.Register(AIPlayerChangeConstTBL.Inst);
        TableManager.Inst.Register(AIBatterChangeConstTBL.Inst);
        TableManager.Inst.Register(AIRunnerChangeConstTBL.Inst);
        TableManager.Inst.Register(AIDefenseChangeConstTBL.Inst);
        TableManager.Inst.Register(DefenseFormationTBL.Inst);
        TableManager.Inst.Register(AutoDefenseFormationTBL.Inst);
        TableManager.Inst.Register(AIRunnerConditionTBL.Inst);
        TableManager.Inst.Register(AISituationTBL.Inst);
        TableManager.Inst.Register(RunnerMotionConstTBL.Inst);
        TableManager.Inst.Register(DefaultRunnerConstTBL.Inst);
        TableManager.Inst.Register(AddRunnerConstTBL.Inst);
        TableManager.Inst.Register(PlayerScaleTBL.Inst);
        TableManager.Inst.Register(CameraDataTBL.Inst);
        TableManager.Inst.Register(IngameCommonTBL.Inst);
        TableManager.Inst.Register(GlobalConstTBL.Inst);
        TableManager.Inst.Register(GameConfigTBL.Inst);
        TableManager.Inst.Register(PatternHitTBL.Inst);
        TableManager.Inst.Register(GameSpeedTBL.Inst);
        TableManager.Inst.Register(IngameDirectionInfoTBL.Inst);
        TableManager.Inst.Register(HighlightDefineTBL.Inst);
        TableManager.Inst.Register(HighlightHomerunDefineTBL.Inst);
        TableManager.Inst.Register(HighlightDefenseTBL.Inst);
        TableManager.Inst.Register(SoundGroupTBL.Inst);
        TableManager.Inst.Register(SoundListTBL.Inst);
        TableManager.Inst.Register(CommentatorTBL.Inst);
        TableManager.Inst.Register(CommentatorListTBL.Inst);
        // PlayTypeSettingTBL is also registered in OnQuickMatchTBLs, ahead of the quick match play
        // type options. Listing it here registers it for a caller that runs this group without the
        // quick match group.
        TableManager.Inst.Register(PlayTypeSettingTBL.Inst);
        TableManager.Inst.Register(WeatherSettingTBL.Inst);
        TableManager.Inst.Register(TimeSettingTBL.Inst);
        TableManager.Inst.Register(ShaderPropertyTBL.Inst);
        TableManager.Inst.Register(InGameColorTBL.Inst);
        TableManager.Inst.Register(PartsColorTBL.Inst);
        TableManager.Inst.Register(PartsMaterialTBL.Inst);
        TableManager.Inst.Register(StadiumConfigTBL.Inst);
        TableManager.Inst.Register(StadiumTBL.Inst);
        TableManager.Inst.Register(IngameDirectionConstTBL.Inst);
        TableManager.Inst.Register(IngameDirectionConditionTBL.Inst);
        TableManager.Inst.Register(ShaderTBL.Inst);
        TableManager.Inst.Register(AnimationShadowTBL.Inst);
        TableManager.Inst.Register(PlayerPartsTBL.Inst);
        TableManager.Inst.Register(TeamPartsTBL.Inst);
        TableManager.Inst.Register(SliceBattedBallTBL.Inst);
        // Catch motion tables are split by difficulty (Easy, SafeFast, Tough) and ball height.
        // Then come Dynamic ground, fence play and line drive, followed by DHitCatchMotionInfoTBL.
        TableManager.Inst.Register(DHitCatchMotion_Easy_GroundTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_Easy_High_FlyTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_Easy_WaistTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_Easy_HeightTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_SafeFast_GroundTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_SafeFast_WaistTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_SafeFast_HeightTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_Tough_GroundTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_Tough_WaistTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_Tough_HeightTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_Dynamic_GroundTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_Fence_PlayTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotion_Line_DriveTBL.Inst);
        TableManager.Inst.Register(DHitCatchMotionInfoTBL.Inst);
        // Throw, throw-catch and tag/cast motions each register a condition table before their
        // info table.
        TableManager.Inst.Register(DThrowMotionConditionTBL.Inst);
        TableManager.Inst.Register(DThrowMotionInfoTBL.Inst);
        TableManager.Inst.Register(DThrowCatchMotionConditionTBL.Inst);
        TableManager.Inst.Register(DThrowCatchMotionInfoTBL.Inst);
        TableManager.Inst.Register(DTagCastMotionConditionTBL.Inst);
        TableManager.Inst.Register(DTagCastMotionInfoTBL.Inst);
        TableManager.Inst.Register(RunPathTBL.Inst);
        TableManager.Inst.Register(BallPhysicsConstantsTBL.Inst);
        TableManager.Inst.Register(HitCameraMovementTBL.Inst);
        // Both user kind tables are registered in the match group. UserEmblemKindTBL reads its
        // rows from TBL/UserEmblemKind and maps each kind to a name string TID.
        TableManager.Inst.Register(UserEmblemKindTBL.Inst);
        TableManager.Inst.Register(UserSkinKindTBL.Inst);
        TableManager.Inst.Register(MotionPitchPointTBL.Inst);
    }
}
