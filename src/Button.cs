/*
 * Drives one on-screen touch button whose role is chosen by its GameObject name, including a
 * steering wheel turned by dragging. Update clears the press flags each frame, ignores input while
 * static state such as VehicleControl.sw, EndGame.access or the point balance marks the button
 * inactive, and otherwise records the first touch inside its rectangle. For the Wheel object,
 * drags change the shared static angle, which OnGUI uses to draw the wheel rotated about its
 * centre. OnGUI picks among three textures from similar name and state checks, and the public
 * getters expose the press state.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Button : MonoBehaviour {
	
	/// <summary>
	/// image is the normal texture; image2 is drawn for the alternate states in OnGUI, and image3
	/// only for the Buy button while Menu.Lock is false.
	/// </summary>
	[SerializeField] private Texture image;
	[SerializeField] private Texture image2;
	[SerializeField] private Texture image3;

	private Rect rect;
	/// <summary>
	/// pressed and downPressed hold only the result of the latest Update, since both are reset
	/// there before touches are read.
	/// </summary>
	private bool pressed;
	private bool downPressed;
	private Vector2 pointPressed;

	public static bool move = true;
	public static bool moveg = true;
	public static bool moveT = true;
	private float beganX;
	private float beganY;
	private float beganAng; 
	private float movedAng; 
	private float movedX;
	private float movedY; 
	/// <summary>
	/// angle0 keeps the wheel angle from the start of a drag, so each move is added to it rather
	/// than to the previous frame's angle.
	/// </summary>
	private float angle0; 
	private float beganXg;
	private float beganYg;
	private float movedXg;
	private float movedYg;
	/// <summary>
	/// Quadrant codes: 1 is up-right of the wheel centre, 2 down-right, 3 down-left, 4 up-left; the
	/// angles are bearings in degrees measured clockwise from straight up.
	/// </summary>
	private int beganQuadrant;
	private int movedQuadrant;
	/// <summary>
	/// direc is +1 for a clockwise drag and -1 for an anticlockwise one.
	/// </summary>
	private int direc;
	private float distanceM;
	private float distanceT;
	private int limit;
	/// <summary>
	/// Wheel rotation in degrees, shared by every Button instance and readable by other scripts;
	/// Update keeps it within -200 to 200.
	/// </summary>
	public static float angle;
	private float x0;
	private float y0;
	private float x0g;
	private float y0g;
	private Vector2 centerRotateOfGUI;
	
	private void Start () {
		// Two named buttons get fixed positions; x and y are screen fractions that GetCenter
		// scales to pixels.
		if(gameObject.name=="switchCamera"){
			Vector3 temp = transform.position;
			temp.x=0.18f;temp.y=0.1f;
			transform.position = temp;
		}
		if(gameObject.name=="pause"){
			Vector3 temp = transform.position;
			temp.x=0.07f;temp.y=0.1f;
			transform.position = temp;
		}
			
		downPressed = false;
		pressed = false;
		x0g = 0.92f*Screen.width; y0g = Screen.height-0.56f*Screen.height;
		// Wheel centre in screen pixels with a bottom-left origin, matching touch.position: 15%
		// across and a quarter of the height up. centerRotateOfGUI flips y for GUI coordinates,
		// which start at the top. All are computed once, from the screen size at Start.
		x0 = 0.15f*Screen.width; y0 = Screen.height-0.75f*Screen.height;
		centerRotateOfGUI = new Vector2(x0, Screen.height-y0);
	}

	private void Update () {		
		distanceM=Mathf.Sqrt((x0-Input.mousePosition.x)*(x0-Input.mousePosition.x)+(y0-Input.mousePosition.y)*(y0-Input.mousePosition.y));		
		downPressed = false;
		pressed = false;
		// The hit rectangle is rebuilt each frame, so it follows changes to the transform and the
		// screen size.
		rect = GetPixelInset(image);
		// In the empty branches touches are ignored, so pressed stays false; OnGUI draws image2
		// for the same sw combinations and for an unaffordable Buy.
		if(VehicleControl.sw==0 && gameObject.name=="tilt"){			
		
		}else if(VehicleControl.sw==0 && gameObject.name=="arrows"){
			
		}else if(VehicleControl.sw==1 && gameObject.name=="wheel"){
			
		}else if(VehicleControl.sw==1 && gameObject.name=="tilt"){
			
		}else if(VehicleControl.sw==2 && gameObject.name=="wheel"){
			
		}else if(VehicleControl.sw==2 && gameObject.name=="arrows"){
			
		}else if(gameObject.name=="Lvl2" && EndGame.access<2){
			
		}else if(gameObject.name=="Lvl3" && EndGame.access<3){
			
		}else if(gameObject.name=="Lvl4" && EndGame.access<4){
			
		}else if(gameObject.name=="Lvl5" && EndGame.access<5){
			
		}else if(gameObject.name=="Lvl6" && EndGame.access<6){
			
		}else if(gameObject.name=="Lvl7" && EndGame.access<7){
			
		}else if(gameObject.name=="Lvl8" && EndGame.access<8){
			
		}else if(gameObject.name=="Lvl9" && EndGame.access<9){
			
		}else if(gameObject.name=="Lvl10" && EndGame.access<10){
			
		}else if(gameObject.name=="Lvl11" && EndGame.access<11){
			
		}else if(gameObject.name=="Lvl12" && EndGame.access<12){
			
		}else if(gameObject.name=="Buy" && Pt.totalPt<Cost.cost  && Menu.Lock){
			
		}else{
			foreach (Touch touch in Input.touches) {
				Vector2 tempTouch = touch.position;
				// Touch y is flipped into GUI coordinates for the rectangle test, while distanceT
				// uses the raw position because x0 and y0 are bottom-left screen pixels.
				tempTouch.y=Screen.height-tempTouch.y;
				distanceT=Mathf.Sqrt((x0-touch.position.x)*(x0-touch.position.x)+(y0-touch.position.y)*(y0-touch.position.y));
				if (rect.Contains(tempTouch)) {			
					// A drag can start only within a quarter of the screen width of the wheel
					// centre. Example: a touch 100 px right of and 100 px above the centre is
					// quadrant 1 with bearing atan(1), 45 degrees.
					if(gameObject.name=="Wheel" && touch.phase == TouchPhase.Began && distanceT<0.25f*Screen.width){							
						moveT = true;
						beganX = touch.position.x;
						beganY = touch.position.y;
						angle0 = angle;					
						if(x0>=beganX && y0>beganY){	beganQuadrant=3;  movedQuadrant=3;	beganAng=Mathf.Atan((x0-beganX)/(y0-beganY))*180/Mathf.PI+180;}
						if(x0>=beganX && y0<beganY){	beganQuadrant=4;  movedQuadrant=4; 	beganAng=360-Mathf.Atan((x0-beganX)/(beganY-y0))*180/Mathf.PI;}
						if(x0<=beganX && y0<beganY){	beganQuadrant=1; 	movedQuadrant=1;	beganAng=Mathf.Atan((beganX-x0)/(beganY-y0))*180/Mathf.PI;}
						if(x0<=beganX && y0>beganY){	beganQuadrant=2;	movedQuadrant=2;  beganAng=180-Mathf.Atan((beganX-x0)/(y0-beganY))*180/Mathf.PI;}
						// Touches level with the centre get fixed angles and quadrant codes because
						// atan would divide by zero.
						if(y0==beganY && x0<beganX){	beganQuadrant=2;	movedQuadrant=2;	beganAng=90;}
						if(y0==beganY && x0>beganX){	beganQuadrant=3;	movedQuadrant=3;	beganAng=270;}
					}
					if(gameObject.name=="Wheel" && touch.phase == TouchPhase.Moved){	
						// Moving further than 0.3 of the screen width from the centre stops the
						// wheel turning until the finger comes back inside.
						if(distanceT>0.3f*Screen.width)
							{moveT=false;}else
							{moveT=true;}
						if(moveT==true){	
							movedX = touch.position.x;
							movedY = touch.position.y;														
							// movedQuadrant records the last quadrant. Crossing between quadrants sets
							// direc, and the 360-degree shifts keep movedAng continuous across the
							// 0/360 seam. Example: starting at 350 in quadrant 4 and dragging
							// clockwise to 10 in quadrant 1 gives 370, a turn of +20.
							if(x0>=movedX && y0>movedY ){ if(movedQuadrant==4 && beganQuadrant==4){direc=-1;} if(movedQuadrant==2 && beganQuadrant==2){direc=1;}
								movedAng=Mathf.Atan((x0-movedX)/(y0-movedY))*180/Mathf.PI+180;
								if(beganQuadrant==3 && movedAng>beganAng){ direc=1; } if(beganQuadrant==3 && movedAng<beganAng){ direc=-1; }
								if(beganQuadrant==1 && direc==-1) movedAng-=360;
								if(beganQuadrant==2 && direc==-1) movedAng-=360;
								if(beganQuadrant==4 && direc==1) movedAng+=360;		movedQuadrant=3;				
							}
							if(x0>=movedX && y0<movedY ){ if(movedQuadrant==1 && beganQuadrant==1){direc=-1;}  if(movedQuadrant==3 && beganQuadrant==3){direc=1;}
								movedAng=360-Mathf.Atan((x0-movedX)/(movedY-y0))*180/Mathf.PI;
								if(beganQuadrant==4 && movedAng>beganAng){ direc=1; } if(beganQuadrant==4 && movedAng<beganAng){ direc=-1; }

if(beganQuadrant==1 && direc==-1) movedAng-=360;
if(beganQuadrant==2 && direc==-1) movedAng-=360;
if(beganQuadrant==3 && direc==-1) movedAng-=360;
								movedQuadrant=4;
							}
							if(x0<=movedX && y0<movedY ){ if(movedQuadrant==2 && beganQuadrant==2){direc=-1;} if(movedQuadrant==4 && beganQuadrant==4){direc=1;}
								movedAng=Mathf.Atan((movedX-x0)/(movedY-y0))*180/Mathf.PI;
								if(beganQuadrant==1 && movedAng>beganAng){ direc=1; } if(beganQuadrant==1 && movedAng<beganAng){ direc=-1; }

if(beganQuadrant==2 && direc==1){movedAng+=360;}
if(beganQuadrant==3 && direc==1){movedAng+=360;}
if(beganQuadrant==4 && direc==1){movedAng+=360;}
								movedQuadrant=1;
							}
							if(x0<=movedX && y0>movedY ){ if(movedQuadrant==3 && beganQuadrant==3){direc=-1;} if(movedQuadrant==1 && beganQuadrant==1){direc=1;}
								movedAng=180-Mathf.Atan((movedX-x0)/(y0-movedY))*180/Mathf.PI;
								if(beganQuadrant==2 && movedAng>beganAng){ direc=1; } if(beganQuadrant==2 && movedAng<beganAng){ direc=-1; }
if(beganQuadrant==1 && direc==-1){movedAng-=360;}

if(beganQuadrant==3 && direc==1){movedAng+=360;}
if(beganQuadrant==4 && direc==1){movedAng+=360;}
								movedQuadrant=2;
							}
							// The turn is relative to the drag start. Example: angle0 30, beganAng
							// 45 and movedAng 90 give 75; a result of 250 would be clamped to 200.
							angle=angle0+movedAng-beganAng;
							if(angle<-200)angle=-200; if(angle>200)angle=200;
							
						}
					}
					// Lifting the finger within 0.32 of the screen width of the centre ends the
					// drag; this code leaves angle where it was.
					if(touch.phase == TouchPhase.Ended && distanceT<0.32f*Screen.width){
						moveT=false;
					}
					// downPressed is true only for the frame in which a touch began inside the
					// rectangle.
					if(touch.phase == TouchPhase.Began){
						downPressed = true;
					}
					pressed = true;
					pointPressed = touch.position;
					// Only the first touch inside the rectangle counts; pointPressed keeps its
					// unflipped screen position.
					break;
				}						
			}
		}
	}
	
	private void OnGUI () {
		Color c = Color.white;
		// Buttons not held are drawn at 90% opacity, except the listed names, which stay opaque.
		if(gameObject.name!="Wheel" && gameObject.name!="Gear" && gameObject.name!="Difficulty1" && gameObject.name!="Difficulty2" && gameObject.name!="Lock" && !pressed){
			c.a = 0.9f;
		}
		// GUI.color is shared GUI state, so it is set on every call to keep one button's tint from
		// carrying into the next draw.
		GUI.color=c;
		
		if(gameObject.name=="Wheel" && VehicleControl.sw==1){
		// The GUI matrix is saved and restored so the rotation applies only to this wheel texture.
		Matrix4x4 temp = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle,centerRotateOfGUI);
		GUI.DrawTexture(rect, image);
		GUI.matrix = temp;				
		}
		
		// Only the first matching branch draws, with image as the final fallback. A Wheel object
		// always reaches the Wheel branch, so with sw 1 an assigned image2 is drawn unrotated
		// after the rotated image.
		if(VehicleControl.sw==0 && gameObject.name=="tilt"){				
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);
		}else if(VehicleControl.sw==0 && gameObject.name=="arrows"){			
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);			
		}else if(VehicleControl.sw==1 && gameObject.name=="wheel"){			
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);
		}else if(VehicleControl.sw==1 && gameObject.name=="tilt"){			
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);
		}else if(VehicleControl.sw==2 && gameObject.name=="wheel"){			
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);
		}else if(VehicleControl.sw==2 && gameObject.name=="arrows"){			
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);
		}else if(gameObject.name=="Wheel"){			
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);
		}else if(gameObject.name=="left" && VehicleControl.sw!=2){			
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);
		}else if(gameObject.name=="right" && VehicleControl.sw!=2){							
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);
		}else if(Pause.pause && gameObject.name=="pause"){			
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);
		}else if(gameObject.name=="Go" && Pause.go){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);	
		}else if(gameObject.name=="NextCar" && VehicleControl.car==6){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);			
		}else if(gameObject.name=="PreviousCar" && VehicleControl.car==1){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock" && !Menu.Lock){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock2" && EndGame.access>1){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock3" && EndGame.access>2){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock4" && EndGame.access>3){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock5" && EndGame.access>4){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock6" && EndGame.access>5){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock7" && EndGame.access>6){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock8" && EndGame.access>7){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock9" && EndGame.access>8){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock10" && EndGame.access>9){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock11" && EndGame.access>10){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Lock12" && EndGame.access>11){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Buy" && !Menu.Lock){	
			if(image3)GUI.DrawTexture(GetPixelInset(image3), image3);							
		}else if(gameObject.name=="PreviousLvl" && LevelMenu.Lvl==1){		
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);				
		}else if(gameObject.name=="Buy" && Pt.totalPt<Cost.cost && Menu.Lock){	
			if(image2)GUI.DrawTexture(GetPixelInset(image2), image2);
		}else{
			if(image)GUI.DrawTexture(GetPixelInset(image), image);
		}
		

	}
	
	/// <summary>
	/// Rectangle in GUI pixels centred on GetCenter. Example: on an 800 by 480 screen, position
	/// (0.5, 0.5) and scale (0.1, 0.1) give a 64 px square at (368, 208).
	/// </summary>
	private Rect GetPixelInset (Texture texture) {		
		Vector2 center = GetCenter();
		Vector2 size = GetSize(texture);		
		return new Rect(center.x - size.x/2, center.y - size.y/2, size.x, size.y);
	}

	private Vector2 GetCenter () {					
		Vector3 temp = transform.position;
		return new Vector2(temp.x*Screen.width, temp.y*Screen.height);
	}

	/// <summary>
	/// Size comes from localScale times the mean of the screen sides, not from the texture, so
	/// equal x and y scales give a square whatever the aspect ratio.
	/// </summary>
	private Vector2 GetSize (Texture texture) {
		Vector3 temp = transform.localScale;
		float meanScreenSide = (Screen.width+Screen.height)/2.0f;
		return new Vector2(meanScreenSide*temp.x, meanScreenSide*temp.y);
	}
	
	/// <summary>
	/// The getters report the state from the latest Update.
	/// </summary>
	public bool IsDownPressed () {
		return downPressed;
	}
	
	public bool IsPressed () {
		return pressed;
	}

	public Vector2 GetPointPressed () {
		return pointPressed;
	}
	
}
