/*
 * Shows the weather name, icon and temperature for the match's weather setting, together with the
 * stadium name, during the WeatherInfo state.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class GameWeatherInfoUI : UIBase, Match.IGameStateUI
{
  [SerializeField] private Text txtStadiumName;
  [SerializeField] private Image imgWeather;
  [SerializeField] private Text txtWeather;
  [SerializeField] private Text txtTemperature;

  public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
  public Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

  public void Apply()
  {
    var wetherInfo = WeatherSettingTBL.GetData(dataMgr.setInfo.weatherTID);

    // If the weather table has no row for the id, the weather fields keep their previous contents
    // while the stadium name is still set.
    if (wetherInfo != null)
    {
      UIUtil.SetText(txtWeather, Utility.GetString(wetherInfo.nameTID));
      UIUtil.SetImageWithAtlas(imgWeather, Utility.GetWeatherAtlas(), wetherInfo.weatherIcon);
      // The temperature value is formatted into a localized string key.
      UIUtil.SetText(txtTemperature, Utility.GetStringFormat(MakeKey.Key_910228, dataMgr.setInfo.temperature));
    }

    UIUtil.SetText(txtStadiumName, string.Format("{0} {1}", gameMgr.stadiumMgr.stadiumData.info.regionName, gameMgr.stadiumMgr.stadiumData.info.name));
  }

  public void OnEnter(Match.GameStateType state)
  {
    SetActive(state);

    if (isActive == false) { return; }

    Apply();
  }

  public void OnUpdate(Match.GameStateType state)
  {
  }

  public void OnExit(Match.GameStateType state)
  {
  }

  public void SetActive(Match.GameStateType state)
  {
    bool bCheck = false;

    switch (state)
    {
      case Match.GameStateType.WeatherInfo: bCheck = true; break;
    }

    SetActive(bCheck);
  }
}
