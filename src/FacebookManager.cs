/*
 * Keeps one Facebook SDK object alive across scenes: the first instance to wake claims the static
 * instance, later copies destroy themselves, and Start initializes the SDK and then activates the
 * app.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookManager : MonoBehaviour
{
    public static FacebookManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        FB.Init(OnInitFacebook, OnHideUnity);
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    #region facebook

    void OnInitFacebook()
    {
        Debug.Log("Norrobex - Facebook initialized");
        FB.ActivateApp();
    }

    void OnHideUnity(bool hide)
    {
        Debug.Log("Norrobex - Unity is Hidden? " + hide);
    }
    #endregion //facebook

}
