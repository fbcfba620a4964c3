/*
 * A level-selection screen where the user drags a row of level pages sideways with the mouse or a
 * touch, and iTween snaps the row into place. While the button is held, the parent follows the
 * pointer and the current page becomes whichever page is nearest x = 0. On release, a quick flick
 * moves one page on from the starting page; otherwise the row settles on the nearest page.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {
	
	public tk2dSprite[] dots;//指示点
	public int currentDot;//当前指示点的序号
	public GameObject[] pages;//关卡界面
	public GameObject pagesParent;//关卡界面的父物体
	public float pageInterval = 3.5f;//关卡界面之间的间隔距离
	private int interval = 100;//滑动页面切换时滑动时长
	
	private int currentPage;//当前页面的索引
	private int beginPage;
	//手机端滑动关卡界面
	private Vector3 begin;
	private Vector3 tempPos;
	private bool isTouch;
	/// <summary>
	/// Each press resets this to zero, and it then counts how long the button has been held.
	/// </summary>
	private float deltaTime = 0.05f;
	
	public tk2dUIItem b_Goback;
	public tk2dUIItem b_MoreGame;
	
	public GameObject loadingPlayerPrefs;
	public bool isEnable;
	
	
	
	private static ChooseLevelControl instance;
	
	public static ChooseLevelControl GetInstance(){
		return instance;
	}
	
	void OnEnable(){
		b_Goback.OnClick += GameData.LoadStartSurface;
		b_MoreGame.OnClick += GameData.MoreGames;
	}
	
	void OnDisable(){
		b_Goback.OnClick -= GameData.LoadStartSurface;
		b_MoreGame.OnClick -= GameData.MoreGames;
	}
	
	// Use this for initialization
	void Start () {
		instance = this;
		isEnable = true;
		
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
		
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
		
		// A duration of zero puts the pages in place at once. Page i rests at x = -pageInterval *
		// i, so with the default spacing page 2 sits at -7.
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval * currentPage,0,0),0);
		
		// Dot 0 is skipped because currentDot starts at 0. Id 8 is the same id FreshCurrenDot
		// gives to a dot that is no longer current.
		for(int i = 1; i < dots.Length; i++){
			dots[i].spriteId = 8;
		}		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel("StartSurface");
		}
		
		if(Input.GetMouseButtonDown(0)){
			begin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			tempPos = pagesParent.transform.position;
			beginPage = currentPage;
			isTouch = true;
			deltaTime=0;
		}
		
		if(isTouch){
			// Any running snap tween is stopped every frame so it cannot fight the drag.
			iTween.Stop(pagesParent);
			pagesParent.transform.position = new Vector3(tempPos.x + (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - begin.x),0,0);
			currentPage = GetCurrentPage();
			deltaTime += Time.deltaTime;
		}
		
		if(Input.GetMouseButtonUp(0)){
			isTouch = false;
			
			// A flick of more than 0.5 world units goes right to the previous page or left to the
			// next, counted from the page the touch began on. Anything else snaps to the current page.
			if(deltaTime <= 0.3f){
				float deltaX = (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - begin.x);
				if(deltaX > 0.5f){
					PrePage();
				}else if(deltaX < -0.5f){
					NextPage();
				}else{
					iTween.Stop(pagesParent);
					iTween.MoveTo(pagesParent,new Vector3(-pageInterval * currentPage,0,0),1.2f);
				}
			}else{
				iTween.Stop(pagesParent);
				iTween.MoveTo(pagesParent,new Vector3(-pageInterval * currentPage,0,0),1.2f);
			}
				
		}
		
		FreshCurrenDot();
	}
	
	//下一个界面
	void NextPage(){
		// Counting from beginPage means a flick moves exactly one page from where the drag began,
		// even if the drag already passed a page boundary.
		currentPage = beginPage;
		if(currentPage < pages.Length - 1){
			currentPage++;
		}
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval * currentPage,0,0),1.2f);	
	}
	
	//上一个界面
	void PrePage(){
		currentPage = beginPage;
		if(currentPage > 0){
			currentPage--;
		}		
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval * currentPage,0,0),1.2f);
	}
	
	//获取应该显示的界面的序号
	int GetCurrentPage(){
		float dis = Mathf.Abs(pages[0].transform.position.x);
		int index = 0;
		for(int i = 1; i < pages.Length; i++){
			if(dis > Mathf.Abs(pages[i].transform.position.x)){
				index = i;
				dis = Mathf.Abs(pages[i].transform.position.x);
			}
		}
		return index;
	}
	
	void FreshCurrenDot(){
		// dots is indexed by page number, so it needs at least as many entries as pages.
		if(currentDot != currentPage){
			dots[currentDot].spriteId = 8;
			currentDot = currentPage;
			dots[currentDot].spriteId = 6;
		}
	}

	void OnGUI(){
	}
		

}
