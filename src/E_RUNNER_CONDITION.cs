/// <summary>
/// Runners on base as the AI tables key them, numbered as BaseRunnerState.
/// </summary>
public enum E_RUNNER_CONDITION
{
    Basic_NoJudge = BaseRunnerState.None,
    Basic_1B = BaseRunnerState.Base1B,
    Basic_2B = BaseRunnerState.Base2B,
    Basic_3B = BaseRunnerState.Base3B,
    Basic_1B2B = BaseRunnerState.Base1B2B,
    Basic_1B3B = BaseRunnerState.Base1B3B,
    Basic_2B3B = BaseRunnerState.Base2B3B,
    Basic_Full = BaseRunnerState.BaseFull,
}
