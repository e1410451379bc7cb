/*
 * Single-player module for this inning mode. It takes its time scale from the ManualPlay entries
 * of GameSpeedTBL and shortens the intro: once the weather display time passes, it jumps from
 * WeatherInfo to DefenseLineupInfo, with empty enter and exit hooks for that state.
 */
namespace Match
{
	//デイリーエキシビジョン・イニング専用試合モジュール
	//攻撃のチームは先行の対戦チーム（自チームにしても良いが、「試合結果」も残るので他人チーム）
	//守備はプレイヤーチーム
    //プレイヤーチームが大量得点させれば、対戦チームの先行の攻撃は終わる
    //先行攻撃を攻め終われば・・・、「自キャラ」による後攻となる
    public class SingleDailyExInningModule : SinglePlayModule
    {
		public SingleDailyExInningModule() : base() { }

		public override bool Initialize(GameManager gm)
		{
            base.Initialize(gm);
			return true;
		}

		public override void Destroy()
		{
            // Unlike the network modules, Destroy passes through to the base.
            base.Destroy();
		}
		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.SingleDailyExInning;
		}

		// 対戦相手がプレイヤーキャラではなくAIの為、操作スピードが速い時に早く展開される
		// ゲームスピードがプレイヤーではないので、つじつまが合わない？
		// 表示する度にゲームスピードではなく、操作スピードを入れていると思われる
		protected override float CalcTimeScale(GameStateType state)
		{
			// Ready2Hit and ThrowWait use ManualPlay_Speed, and Throw uses ManualPlay_Throw_Speed.
			// Every other state uses ManualPlay_Defense_Speed.
			switch (state)
			{
					// プレイヤーが操作中
				case GameStateType.Ready2Hit:   // ピッチャ操作中
				case GameStateType.ThrowWait:
					return GameSpeedTBL.GetData(GameSpeedType.ManualPlay_Speed);
				case GameStateType.Throw:       // 送球動作中
					return GameSpeedTBL.GetData(GameSpeedType.ManualPlay_Throw_Speed);
				default:                        // それ以外はリーダーの応答待ち
					return GameSpeedTBL.GetData(GameSpeedType.ManualPlay_Defense_Speed);
			}
		}

		public override void OnEnter(GameStateType state)
		{
            base.OnEnter(state);
		}

		public override void OnUpdate(GameStateType state)
		{
            base.OnUpdate(state);
		}

		public override void OnExit(GameStateType state)
		{
            base.OnExit(state);
		}

        /// <summary>
        /// Empty overrides replace the base entry and exit logic for WeatherInfo.
        /// </summary>
        protected override void OnEnterWeatherInfo()
        {
        }

        protected override void OnUpdateWeatherInfo()
        {
            // The timer is not deactivated, so the state change is requested on each update after
            // the display time until the state actually changes.
            if (GetPlayTime(GameStateType.WeatherInfo) < timer.Time)
            {
                Module.gameMgr.SetGameState(GameStateType.DefenseLineupInfo);
            }
        }

        protected override void OnExitWeatherInfo()
        {
        }
    }
}
