using System;
using UnityEngine;

[System.Serializable]
public class kongregateAPI : MonoBehaviour
{
    // This MonoBehaviour recieves the "Kongregate API Loaded" event, indicating that
    // the Kongregate API backend is fully loaded and ready for use.
    
    public bool isKongregate;
    
    // Information fields. Accessible at any time once the Kongregate API has loaded.
    public int userId;
    /// <summary>
    /// Static so other scenes can read the name without a reference; stays "Guest" when the page
    /// never calls back.
    /// </summary>
    public static string username = "Guest";
    public string gameAuthToken= string.Empty;
    
    /// <summary>
    /// Called by name from the hosting page via SendMessage, so the method name must match the one
    /// passed to initAPI. Expects "id|name|token"; fewer than three parts or a non-numeric id
    /// throws before the fields are set.
    /// </summary>
    public virtual void OnKongregateAPILoaded(object userInfoString)
    {
        
        
        // Set a flag to indicate that the API loaded and is ready for use.
        isKongregate = true;
        
        // The userInfoString is a single, pipe (|) delineated string.
        // We split it into its component pieces.
        string[] userInfoArray= ((string)userInfoString).Split('|');
        
        // Save the player information to their own variables. The first entry is
        // parsed into our integer UserID. The token is read first, so a short string
        // throws before any of them is set.
        string token = userInfoArray[2];
        userId = int.Parse(userInfoArray[0]);
        username = userInfoArray[1];
        gameAuthToken = token;
    }
    
    /// <summary>
    /// The object must be named KongregateAPI, since that is the target name the page calls back.
    /// The check on kongregateUnitySupport keeps the call harmless outside the portal.
    /// </summary>
    public virtual void Awake()
    {
        // Indicate that this object should never be destroyed when changing scenes.
        DontDestroyOnLoad(this);
        
        // Ask the hosting page to initialize the Kongregate API and notify us once it has loaded.
        Application.ExternalEval("if(typeof(kongregateUnitySupport) != \'undefined\'){" +
                                 " kongregateUnitySupport.initAPI(\'KongregateAPI\', \'OnKongregateAPILoaded\');" +
                                 "}");
    }
}
