/*
 * Shows a frame-rate readout on the attached Text, averaging the per-frame value of
 * timeScale/deltaTime over each updateInterval seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class fps : MonoBehaviour
{
	private float accum = 0; 
	private int frames = 0;
	private float timeleft;
	public float updateInterval = 0.5F;
	private Text txt;

	void Start()
	{
		timeleft = updateInterval;
		txt = gameObject.GetComponent<Text>();
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// This averages instantaneous rates rather than dividing frames by time, so frames at 30
		// and at 60 show 45.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 )
		{
			float fps = accum/frames;
			txt.text = System.String.Format("{0:F2} FPS",fps);

			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
