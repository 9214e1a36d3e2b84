/*
 * Shows the sun when Happiness is above 0.5 and drifting clouds otherwise, checking again every
 * frame. A ForceWeather event overrides this for five seconds by setting FreezeWeather, after
 * which a coroutine clears it and the Happiness check resumes. Clouds only move while ShowClouds
 * runs each frame, so forced clouds stay still.
 */
using UnityEngine;
using System.Collections;

public class WeatherSystem : MonoBehaviour
{
    public GameObject Sun;
    public GameObject Cloud1;
    public GameObject Cloud2;
    public GameObject Cloud3;
    public GameObject Cloud4;
    public bool FreezeWeather;
    public float CloudSpeed = 1f;

    // Use this for initialization
    void Start()
    {
        AddListeners();
    }

    void OnDestroy()
    {
        RemoveListeners();
    }

    private void AddListeners()
    {
        GameManager.Instance.BardEventSystem.ForceWeather += ForceWeather;
    }

    private void RemoveListeners()
    {
        GameManager.Instance.BardEventSystem.ForceWeather -= ForceWeather;
    }

    void ForceWeather(bool IsCloudy)
    {
        FreezeWeather = true;

        if (IsCloudy)
            ShowClouds();
        else
            ShowSun();

        // A second forced change restarts the five-second hold instead of running two timers.
        StopAllCoroutines();
        StartCoroutine(ReleaseWeatherSystem());
    }

    // Update is called once per frame
    void Update ()
	{
	    if (FreezeWeather) return;


        // A Happiness of exactly 0.5 shows clouds.
        if(GameManager.Instance.Data.Happiness > 0.5f)
        {
            ShowSun();
        }
        else
        {
            ShowClouds();
        }

	}

    void ShowClouds()
    {
        Cloud1.SetActive(true);
        Cloud2.SetActive(true);
        Cloud3.SetActive(true);
        Cloud4.SetActive(true);

        Sun.SetActive(false);

        MoveCloud(Cloud1);
        MoveCloud(Cloud2);
        MoveCloud(Cloud3);
        MoveCloud(Cloud4);
    }

    void ShowSun()
    {
        Cloud1.SetActive(false);
        Cloud2.SetActive(false);
        Cloud3.SetActive(false);
        Cloud4.SetActive(false);

        Sun.SetActive(true);
    }

    public void MoveCloud(GameObject cloud)
    {
        Vector3 cloudPos = cloud.transform.position;

        cloudPos.x += Time.deltaTime * CloudSpeed;

        // Wraps clouds across a 50-unit span, so an x of 25.2 becomes -24.8.
        if (cloudPos.x > 25f)
            cloudPos.x -= 50f;

        cloud.transform.position = cloudPos;
    }

    IEnumerator ReleaseWeatherSystem()
    {
        while(FreezeWeather)
        {
            yield return new WaitForSeconds(5f);
            // The loop body clears the flag, so the loop ends after a single five-second wait.
            FreezeWeather = false;
        }
    }
}
