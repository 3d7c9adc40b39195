/*
 * Draws a full-screen overlay in one solid colour through OnGUI and fades it toward a target
 * colour over time. StartFade sets the target and a per-second rate of change. Each OnGUI call
 * then steps the current colour by that rate until the alpha gap is smaller than one step, and
 * then it snaps to the target. Every colour change also sets the volume of the "BGM" object's
 * AudioSource so that it falls as the overlay darkens. customFade sets a start colour and runs a
 * coroutine that can wait first, then fades, then loads the named level.
 */
using UnityEngine;
using System.Collections;

public class CameraFade : MonoBehaviour
{
	public float fadeTiming = 1f;
	public float waitTime = 3f;
	private Texture2D m_FadeTexture;
	private Color startColor;
	private Color endColor;
	private string level;
	private bool extraWaitTime;
	private GUIStyle m_BackgroundStyle = new GUIStyle();
	private Color m_CurrentScreenOverlayColor = new Color(0f, 0f, 0f, 0f);
	private Color m_TargetScreenOverlayColor = new Color(0f, 0f, 0f, 0f);
	private Color m_DeltaColor = new Color(0f, 0f, 0f, 0f);
	private int m_FadeGUIDepth = -1000;
	
	private void Awake()
	{
		// A 1x1 texture is enough, because the GUI style stretches its single pixel over the whole
		// label rect.
		m_FadeTexture = new Texture2D(1, 1);
		m_BackgroundStyle.normal.background = m_FadeTexture;
		SetScreenOverlayColor(m_CurrentScreenOverlayColor);
	}
	
	private void OnGUI()
	{
		if (m_CurrentScreenOverlayColor != m_TargetScreenOverlayColor)
		{
			// Only alpha is tested: when the remaining alpha gap is less than one frame's step, it
			// snaps exactly to the target and stops the rate, so the fade cannot overshoot.
			if (Mathf.Abs(m_CurrentScreenOverlayColor.a - m_TargetScreenOverlayColor.a) < Mathf.Abs(m_DeltaColor.a) * Time.deltaTime)
			{
				m_CurrentScreenOverlayColor = m_TargetScreenOverlayColor;
				SetScreenOverlayColor(m_CurrentScreenOverlayColor);
				
				m_DeltaColor = new Color(0f, 0f, 0f, 0f);
			}
			else
			{
				SetScreenOverlayColor(m_CurrentScreenOverlayColor + m_DeltaColor * Time.deltaTime);
			}
		}
		
		// A lower GUI.depth draws on top, so at -1000 the overlay covers other GUI, but only while
		// it has some opacity.
		if (m_CurrentScreenOverlayColor.a > 0f)
		{
			GUI.depth = m_FadeGUIDepth;
			// The rect starts 10 pixels off the top and left edges so that no seam shows at those
			// borders.
			GUI.Label(new Rect(-10, -10, Screen.width + 10, Screen.height + 10), m_FadeTexture, m_BackgroundStyle);
		}
	}
	
	public void SetScreenOverlayColor(Color newScreenOverlayColor)
	{
		m_CurrentScreenOverlayColor = newScreenOverlayColor;
		
		m_FadeTexture.SetPixel(0, 0, m_CurrentScreenOverlayColor);
		m_FadeTexture.Apply();

		GameObject music = GameObject.Find("BGM");
		if (music != null) 
		{
			// Music fades with the screen: alpha 0 gives volume 0.8, alpha 0.5 gives 0.4, and
			// fully opaque gives silence.
			music.GetComponent<AudioSource>().volume = 0.8f - m_CurrentScreenOverlayColor.a * 0.8f;
		}
	}
	
	public void StartFade(Color newScreenOverlayColor, float fadeDuration)
	{
		if (fadeDuration <= 0f)
		{
			SetScreenOverlayColor(newScreenOverlayColor);
		}
		else
		{
			m_TargetScreenOverlayColor = newScreenOverlayColor;
			// The rate is the colour difference per second. For example, going from clear to black
			// over 1 second changes alpha by +1 each second.
			m_DeltaColor = (m_TargetScreenOverlayColor - m_CurrentScreenOverlayColor) / fadeDuration;
		}
	}

	public void customFade(Color color1, Color color2, string levelToLoad, bool wait)
	{
		startColor = color1;
		endColor = color2;
		level = levelToLoad;
		extraWaitTime = wait;
		
		SetScreenOverlayColor (startColor);
		StartCoroutine(fade());
	}

	IEnumerator fade()
	{
		if (extraWaitTime)
		{
			yield return new WaitForSeconds (waitTime);
		}
		StartFade(endColor, fadeTiming);
		
		// The level loads half a second before the fade's nominal end. With fadeTiming 1 it loads
		// 0.5 seconds in.
		yield return new WaitForSeconds (fadeTiming - 0.5f);

		// An empty level name means fade only, with no scene change.
		if (!level.Equals (string.Empty)) 
		{
			Application.LoadLevel (level);
		}
	}
}
