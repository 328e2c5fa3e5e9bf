using Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Скрипт для обработки ежедневного бонуса. 
/// Забираем текущее время с сервера.
/// Если нет данных о бонусе - начисляем И создаем их.
/// Если прошло больше или равно суток - начисляем и обновляем дату.
/// </summary>
public class NetworkTime : MonoBehaviour
{
    /// <summary>
    /// The popup is shown and filled with the coin amount when the bonus is granted in FixedUpdate.
    /// </summary>
    [SerializeField]
    private DailyBonusPopupController dailyBonusUI;
    private TimeSpan timespan;
    private DateTime timeNow;
    private bool activeDailyBonus;
    DateTime nextRun = DateTime.MinValue;

    public TimeSpan getCurrentSpan {
        get { return timespan; }
    }

    IEnumerator GetTime(UnityAction<bool> callback)
    {
        // Использовал WWW, потому что с UnityWebRequest были проблемы в Unity 5.6.3f1.

        WWW request = new WWW("http://api.timezonedb.com/?zone=Europe/Moscow&key=YOUR_TIMEZONEDB_API_KEY");

        // Ждем ответа с сервера, что данные получены.
        yield return request;

        // A transport or HTTP error reports false, so RequestHandler clears the bonus flag and
        // nothing is granted without server time.
        if (!string.IsNullOrEmpty(request.error))
        {
            callback(false);
            Debug.Log(request.error);
        } 
        else if (request.isDone) {

            XmlDocument xml = new XmlDocument();
            // Clearing the resolver stops the parser from fetching external DTDs or entities named
            // in the response.
            xml.XmlResolver = null;
            xml.LoadXml(request.text);
            XmlNode time_data = xml.LastChild;

            // Reads the eighth child element of the last top-level node as Unix seconds; a
            // different response layout throws here and the callback is never called.
            double timestamp = Convert.ToDouble(time_data.ChildNodes.Item(7).InnerText);
            timeNow = ConvertFromUnixTimestemp(timestamp);
            Debug.Log(timeNow.ToString());

            callback(true);
        }
    }

    public DateTime ConvertFromUnixTimestemp(double timestamp)
    {
        // The epoch has unspecified Kind, so the result carries no time zone; it is only compared
        // with values produced the same way.
        return new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(timestamp);
    }

    private void RequestHandler(bool success)
    {
        // On failure the flag is cleared, so the bonus waits until the next Start retries the
        // request.
        if (!success) {
            activeDailyBonus = false;
            return;
        }

        if (PlayerPrefs.HasKey("DailyBonusTime")) {
            // Получаем данные о последнем бонусе.
            DateTime lastTimeDaily = SaveLoadData.LoadDailyBonusTime();

            // Получаем итоговую разность.
            // Разность является TimeSpan, состоящий из четырех данных: дни - часы - минуты - секунды.
            timespan = timeNow - lastTimeDaily;

            // Прошли сутки или больше.
            if(timespan.Days >= 1) {
                // Days counts whole days, so 23h59m still gives 0; the grant waits for 24 full
                // hours after the stored time.
                activeDailyBonus = true;
            }
            // Сутки не прошли.
            else {
                // Approximate remainder: with 5h10m elapsed it prints 18 hours 49 minutes.
                Debug.Log("Next daily bonus in: " + (23 - timespan.Hours) + " hours " + (59 - timespan.Minutes) + " minutes.");
            }
        }
        // Бонус отсутсвует ранее вовсе.
        else {
            // Тогда присваиваем флаг, разрешающий получение бонуса.
            activeDailyBonus = true;
        } 
    }

#region Sync
    void Start ()
    {
        // Обрабатываем запрос времени.
        StartCoroutine(GetTime(RequestHandler));
    }

    /// <summary>
    /// Runs every physics step but grants at most once per pass, because the flag is cleared at the
    /// end of the block.
    /// </summary>
    void FixedUpdate()
    {
        // Проверяем, в каком состоянии игра и можно ли получить бонус?
        if (GameManager.instance.state == GameState.LaunchState && activeDailyBonus) {
            Debug.Log("Daily bonus");

            // Размещаем локальное оповещение через 24 часа.
            LocalPushNotification.LocalNotificationiOSWithText(LocalizationManager.GetText("DAILY_BONUS"), DateTime.Now.AddHours(24));

            // Random.Range(min, max) - maxValue не входит!
            int rndDailyValue = UnityEngine.Random.Range(300, 600);

            // Сохраняем текущую полученную дату для ежедневного бонуса.
            SaveLoadData.SaveDailyBonusTime(timeNow);

            // Обновляем UI.
            GameController.instance.UpdateCoins(rndDailyValue, false);

            dailyBonusUI.gameObject.SetActive(true);
            dailyBonusUI.Generate(rndDailyValue);

            // Деактивируем флаг - мы получили бонус.
            activeDailyBonus = false;
        }
    }

    DateTime GetNextRun(DateTime lastRun)
    {
        // Указываю, что следующий запуск будет через 1 день.
        var nextRun = lastRun.AddDays(1);

        // Rebuilding from the parts drops sub-second ticks and sets the Kind to unspecified.
        return new DateTime(nextRun.Year, nextRun.Month, nextRun.Day, nextRun.Hour, nextRun.Minute, nextRun.Second);
    }
#endregion

#region GUI

    void OnGUI()
    {
    }
#endregion
}
