/*
 * Root object of the app. Awake keeps it across scene loads, initializes the Branono library,
 * builds a hidden loading screen and the MainContext, then loads localization. Tracking is saved
 * on pause and quit and a connection is reported on resume. Update advances the DragonBones clock
 * each frame, and static helpers swap scene containers by renaming, destroying and reparenting
 * GameObjects found by name.
 */
using System;
using UnityEngine;
using strange.extensions.context.impl;
using Boomlagoon.JSON;
using Branono;

namespace UnityProjectTemplate
{
	public class Main : ContextView
	{
		public static MainContext mainContext;
		
		protected static bool pubRefreshed;
		
		public Main()
		{
		}
		
		public static GameObject loading = null;
		
		void Awake()
		{
			Debug.Log("Main :: Awake -> date = " + DateTime.Now.Second);

			// activeNewScene finds this object by this name through GameObject.Find, so changing
			// it breaks scene activation.
			name = "PigeonMain";
			
			// Persist the instance throughout all scenes
			DontDestroyOnLoad(gameObject);

			Branono.BranonoLibraryUnity.Init();

			ServiceLocator.Instance.DeviceInfos.CheckInstallReferrer();
			
			
			// CHARGEMENT SCREEN
			
			
			loading = new GameObject();
			loading.name = "loading";
			loading.AddComponent<LoadingScreen>();
			DontDestroyOnLoad(loading);
			// The loading screen starts hidden and, as a child of this persistent object, survives
			// scene loads along with it.
			loading.SetActive(false);
			loading.transform.parent = this.transform;
			
			Tracker.Instance.debug = false;
			
			mainContext = new MainContext(this);
			context = mainContext;
			
			SetLanguage(ServiceLocator.Instance.Localization.LanguageFilename);
		}

		
		private void SetLanguage(string language)
		{
			Debug.Log("Main :: SetLanguage -> language = " + language + " / LocalizationService.GetLocale() = " + LocalizationService.GetLocale());
			
			Application.ExternalEval("console.log( 'Unity language: " + language + "' );");
			
			// Loads, for example, Localizations/fr.mo when the language is "fr".
			ServiceLocator.Instance.Localization.Load("Localizations/" + language + ".mo");
		}
		
		private void OnTrackingRetrieved(string jsonScheme)
		{
			Debug.Log("Main :: OnTrackingRetrieved");
			if (!string.IsNullOrEmpty(jsonScheme))
			{
				JSONObject scheme = JSONObject.Parse(jsonScheme);
				// A query equal to the literal text "(null)" is treated as absent.
				if( scheme.ContainsKey("query") && scheme.GetString("query") != "(null)" )
				{
					Tracker.Instance.TrackSource(URLUtils.ExtractUTM(scheme.GetString("query"), string.Empty));
				}
			}
		}
		
		private void OnApplicationPause(bool pauseStatus)
		{
			Debug.Log("Main :: OnApplicationPause ->  " + pauseStatus);
			// Tracking data is saved when the app goes to the background; on resume a connection
			// is reported instead.
			if( pauseStatus ) 
			{
				Tracker.Instance.Save();
			}
			else
			{
				Tracker.Instance.TrackConnection("1.0.0", string.Empty, "autofill", "autofill", "autofill", "autofill", "autofill", "autofill");
			}
		}
		
		private void OnApplicationQuit()
		{
			Tracker.Instance.Save();
		}
		
		private void OnDestroy()
		{
			mainContext = null;
		}	
		
		
		void Update ()
		{
			DragonBones.Animation.WorldClock.Clock.AdvanceTime( Time.deltaTime );
		}
		
		public static void startNewScene()
		{
			// prepareSceneToRemove must run first to rename the outgoing container. When that
			// container is found it is only destroyed here, and activeNewScene is not called.
			GameObject oldContainer = GameObject.Find("ContainerViewToRemove");
			if(oldContainer!=null)
			{
				Destroy(oldContainer);
			} 
			else
			{
				activeNewScene();
			}
		}
		
		public static void activeNewScene()
		{
			GameObject main = GameObject.Find("PigeonMain");
			
			GameObject container = GameObject.Find("ContainerView");
			if(container!=null)
			{
				// The container needs an ActivatorView child; it is moved under PigeonMain before
				// that child is enabled.
				Transform activator=container.transform.FindChild("ActivatorView");
				container.transform.parent = main.transform;
				activator.gameObject.SetActive(true);
			}
		}
		
		public static void prepareSceneToRemove()
		{
			GameObject container = GameObject.Find("ContainerView");
			if(container!=null)
			{
				container.name = "ContainerViewToRemove";
			}
		}
		
		

	}
}
