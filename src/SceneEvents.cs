/*
 * When set to Intro, plays the opening scene in order. It snaps the camera to night, shows a
 * toast, then starts the fade to day. After that it moves the player to the transition target with
 * a teleport sound and less pixelation, and finally destroys this component.
 */
using UnityEngine ;
using System.Collections ;

public class SceneEvents : MonoBehaviour 
{
	public CameraEffect CamSystem ;
	public enum CutScenes
	{
		Intro ,
		
	}
	
	public CutScenes CutScene ;
	
	public Transform TransitionTarget ;
	public bool AlreadyRunning ;
	public Transform Player ;
	
	// Use this for initialization
	void Start () 
	{
		if ( CutScene == CutScenes.Intro )
		{
			StartCoroutine(Intro ()) ;
		}
	}
	
	IEnumerator Intro ()
	{
		// A second start while the scene is running returns at once.
		if ( AlreadyRunning )
		{
			yield break ;
		}
		
		AlreadyRunning = true ;
		
		while ( Application.isPlaying )
		{
			CamSystem.InstantNight () ;
			
			yield return new WaitForSeconds ( 0.5f ) ;
			
			GameManager.Instance.BardEventSystem.InvokeAddToast ( "In the middle of a sprawling grassland, a somber village sleeps quietly." ) ;
			
			yield return new WaitForSeconds ( 3f ) ;
		
			GameManager.Instance.BardEventSystem.InvokeChangeDayTime ( true ) ;
			yield return new WaitForSeconds ( 2f ) ;
			
			if ( TransitionTarget != null )
			{
				Player.position = TransitionTarget.position ;
				// Subtracts 150 from scale but keeps it at 10 or more, so 250 becomes 100 and 120
				// becomes 10. CameraEffect then raises it back toward its fame target.
				CamSystem.Pixelate.scale = Mathf.Clamp ( CamSystem.Pixelate.scale - 150 , 10 , CamSystem.Pixelate.scale ) ;
				
				GameManager.Instance.BardEventSystem.InvokePlaySound ( BardEnums.AudioTypes.Teleport ) ;
			}
			
			Destroy ( this ) ;
			break ;
		}
		
		AlreadyRunning = false ;
	}
}
