/*
 * When its 2D collider is clicked and neither AppController.isDialogue nor EscapeScript.isRatus is
 * set, plays the click sound, sends an analytics event and opens a store search.
 */
using UnityEngine;


		public class MoreGames : MonoBehaviour
		{
				
				
				void Start ()
				{
			
			
			
				}
		
		
				// Update is called once per frame
				void Update ()
				{	
		
						if (!AppController.isDialogue && !EscapeScript.isRatus && Utility.isClicked_2D(GetComponent<Collider2D>()))
						
						{
								Utility.SoundPollInitCall();
				GoogleAnalytics.GAActivity.Call("generateGAEvent", "UX", "touch", "MoreGames", null);
				Application.OpenURL("market://search?q=pub:Sample+Games+Studio");
						}
				}

		}
