/*
 * Shows swipeable help pages. Dragging moves pagesParent horizontally with the pointer; on release
 * it either flicks one page from where the drag began or eases to the nearest page with iTween. A
 * row of dot sprites marks the current page. The back button and Escape both return to the start
 * surface; the click handler is added in OnEnable and removed in OnDisable, so it is never
 * attached twice.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour {

    public GameObject[] helpPages;
    public GameObject pagesParent;

    bool isTouch = false;

    /// <summary>
    /// World-unit gap between pages: page n is centred when the parent's x is -pageInterval·n, e.g.
    /// page 2 at -7.
    /// </summary>
    public float pageInterval = 3.5f;

    int currentPage;
    int beginPage;

    float deltaTime;

    Vector3 begin;
    Vector3 tempPos;

    public tk2dUIItem b_Goback;

    public static bool scaleFlag=false;

	public tk2dSprite[] dots;
	public int currentDot;

	private void OnEnable()
    {
        b_Goback.OnClick += GameData.LoadStartSurface;
    }
	private void OnDisable()
    {
        b_Goback.OnClick -= GameData.LoadStartSurface;
    }
	void Start () {

        Camera.main.GetComponent<AudioSource>().mute = !GameData.isOnBgm;
        Camera.main.GetComponent<AudioSource>().volume = GameData.bgmValue;
		// Starts at 1, so dot 0 keeps its sprite as the first current page; sprite 8 marks dots
		// that are not current, and FreshCurrenDot gives the current dot sprite 6.
		for (int i=1;i<dots.Length;i++){
			dots[i].spriteId=8;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyUp(KeyCode.Escape))
			GameData.LoadStartSurface();

        // A press cancels any running tween and records the pointer's world position, the parent's
        // position and the page the drag starts on.
        if (Input.GetMouseButtonDown(0)) {
            iTween.Stop(pagesParent);
            begin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            tempPos = pagesParent.transform.position;
            beginPage = currentPage;
          
            isTouch = true;
            deltaTime = 0.0f;
        }

        if (isTouch)
        {
            // The parent follows the pointer's x offset with y and z pinned to 0, and currentPage
            // tracks whichever page is nearest.
            pagesParent.transform.position = new Vector3( tempPos.x + Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x, 0.0f,0.0f);
            currentPage = GetCurrentPage();
            deltaTime +=Time.deltaTime;
        }

        if (Input.GetMouseButtonUp(0)) {
            isTouch = false;
            // A release within 0.3 s after moving more than 0.5 world units is a flick: rightward
            // goes back a page from the page the touch began on. Anything else snaps to the nearest page.
            if(deltaTime<=0.3f){
                float deltaX=(Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x);
                if(deltaX>0.5f){
                    PrePage();
                }
                else if(deltaX<-0.5f){
                    NextPage();
                }
				else{
					iTween.Stop(pagesParent);
					iTween.MoveTo(pagesParent, new Vector3(-pageInterval*currentPage,0.0f,0.0f),1.2f);
				}
            }else{
                 iTween.Stop(pagesParent);
            iTween.MoveTo(pagesParent, new Vector3(-pageInterval*currentPage,0.0f,0.0f),1.2f);
            }
          
        }

		FreshCurrenDot();

	}

    /// <summary>
    /// Counts from beginPage, not the live page, so a flick moves exactly one page from where the
    /// drag began; it stops at the last page.
    /// </summary>
    void NextPage()
    {
        currentPage = beginPage;
        if (currentPage < helpPages.Length - 1)
        {
            currentPage++;

        }
        iTween.Stop(pagesParent);
        iTween.MoveTo(pagesParent, new Vector3(-pageInterval*currentPage,0.0f,0.0f),1.2f);
    
    }
    void PrePage()
    {
        currentPage = beginPage;
        if (currentPage > 0)
        {
            currentPage--;
        }
        iTween.Stop(pagesParent);
        iTween.MoveTo(pagesParent, new Vector3(-pageInterval*currentPage,0.0f,0.0f), 1.2f);
   

    }

    /// <summary>
    /// Returns the page whose world x is closest to 0, keeping the earlier page on a tie; it needs
    /// at least one page.
    /// </summary>
    int GetCurrentPage()
    {

        float distance = Mathf.Abs(helpPages[0].transform.position.x);
        int index = 0;
        for (int i = 1; i < helpPages.Length; i++)
        {
            if (distance > Mathf.Abs(helpPages[i].transform.position.x))
            {
                index = i;
                distance = Mathf.Abs(helpPages[i].transform.position.x);
            }
        }
        return index;

    }

	/// <summary>
	/// Swaps sprites only when the page has changed since the last frame.
	/// </summary>
	void FreshCurrenDot(){
		if (currentDot != currentPage) {
			dots [currentDot].spriteId = 8;
			currentDot=currentPage;
			dots [currentDot].spriteId = 6;
				}
	}
}
