/*
 * Plays a UI canvas transition that survives a scene load. Each method keeps the canvas alive,
 * draws it above others, slides the canvas or one child off with LeanTween, and destroys the
 * canvas when the tween completes.
 */
using UnityEngine;

public class Transition : MonoBehaviour {

    public AudioSource transound;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void TransitionMe(int g)
    {
        DontDestroyOnLoad(this);
        gameObject.GetComponent<Canvas>().sortingOrder = 1;
        // Destroy takes effect at the end of the frame, so childCount and index g stay valid
        // through the loop and for the tween after it.
        for (int i = 0; i < transform.childCount; i++)
        {
            if(i!=g)
                Destroy(transform.GetChild(i).gameObject);
        }
        // Tweens child g's x to -600 over 0.3 s; destroyMe then removes the whole canvas, child g
        // included.
        LeanTween.moveX(transform.GetChild(g).gameObject.GetComponent<RectTransform>(), -600f, 0.3f).setEase(LeanTweenType.easeInOutCirc).setOnComplete(destroyMe);
    }

    public void TransitionMeLS(int g)
    {
        DontDestroyOnLoad(this);
        gameObject.GetComponent<Canvas>().sortingOrder = 1;
        gameObject.transform.rotation = Quaternion.Euler(new Vector3(320, 0, 0));
        LeanTween.moveX(gameObject, -20f, 0.5f).setEase(LeanTweenType.easeInOutCirc).setOnComplete(destroyMe);
    }

    public void TransitionMeLSButton()
    {
        DontDestroyOnLoad(this);
        gameObject.GetComponent<Canvas>().sortingOrder = 1;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (i != 1)
                Destroy(transform.GetChild(i).gameObject);
        }
        gameObject.GetComponent<Canvas>().sortingOrder = 1;
        LeanTween.moveX((gameObject.transform.GetChild(1).gameObject), -100f, 2f).setEase(LeanTweenType.easeInOutCirc).setOnComplete(destroyMe);
        GetComponent<Canvas>().worldCamera = Camera.main;
    }

    private void setFrame(Vector2 v)
    {
        GetComponent<RectTransform>().sizeDelta = v;
    }

    private void setFill(Vector2 v)
    {
        transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = v;
    }
    public void destroyMe()
    {
        Destroy(gameObject);
    }

}
