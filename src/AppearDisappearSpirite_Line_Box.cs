/*
 * Lets the player reveal or erase a sprite by touching it with a brush texture. OnEnable copies
 * the sprite's texture into a new editable texture, which starts fully transparent for APPEAR, and
 * puts it on the SpriteRenderer, keeping the original texture as the colour source. Update turns
 * touches on this object's collider into screen points: one point per press in CLICK mode, or a
 * stepped line between the previous and current pointer positions in DRAG mode. PaintIt maps each
 * point into texture pixels relative to rectPositionMin. For APPEAR it copies original pixels
 * under the brush's visible area, and for DISAPPEAR it sets alpha to newAlphaVelue under the
 * brush's fully opaque area.
 */
using UnityEngine;

public class AppearDisappearSpirite_Line_Box : MonoBehaviour {
	public enum ACTION{APPEAR,DISAPPEAR}
	public enum WORK_ON{CLICK,DRAG}
	public Texture2D brushTexture;
	public ACTION action=ACTION.DISAPPEAR;
	public WORK_ON workOn=WORK_ON.CLICK;
	/// <summary>
	/// Spacing in screen pixels between brush stamps when a drag is drawn as a line; it must be
	/// positive or the stepping loops in Update never advance.
	/// </summary>
	public int stepSize=1;
	private	Sprite originalSprite;
	private Texture2D originalSpriteTexture;
	private Texture2D maskedSpriteTexture;
	private Color colorPixel,maskCOlor;
	private Vector2 rectPositionMin;
	private Vector2 touchPos;
	private Color spritecolor;
	private float newAlphaVelue;
	private Color color=new Color(0f,0f,0f,0f);
	private Vector3 lastTouchMovePosition;
	/// <summary>
	/// True once a drag has painted its first point, so later Moved phases draw a line from
	/// lastTouchMovePosition; it is cleared when the touch ends.
	/// </summary>
	private bool started;
	private Color[] brushTextureColor1D;
	private Color[,] brushTextureColor;
	private Color maskColor;
	private bool isMaskColor;
	/// <summary>
	/// Set when a touch hits this collider; in CLICK mode it blocks further paints until the touch
	/// ends or no touch is reported.
	/// </summary>
	private bool detected;
	void OnEnable(){
		// Repacks the brush's row-major pixel array into [x,y] order; for a brush 4 pixels wide,
		// pixel (1,2) comes from index 2*4+1 = 9. Only EatIt reads this copy.
		brushTextureColor1D=brushTexture.GetPixels();
		brushTextureColor=new Color[brushTexture.width,brushTexture.height];
		for(int j=0;j<brushTexture.height;j++){
			for(int i=0;i<brushTexture.width;i++){
				brushTextureColor[i,j]=brushTextureColor1D[j*brushTexture.width+i];
			}
		}
		CreateDummySprite();
		Vector3 pos=Camera.main.WorldToScreenPoint(transform.position);
		Vector2 screenPos=new Vector2(pos.x,pos.y);
		// Screen-space corner of the sprite: the object's centre minus half the texture size after
		// AppController.getMWidth/getMHeight conversion. PaintIt subtracts it from touch points,
		// and it is computed only here, so it goes stale if the object later moves.
		rectPositionMin=new Vector2(screenPos.x-AppController.getMWidth(maskedSpriteTexture.width)/2f,screenPos.y-AppController.getMHeight(maskedSpriteTexture.height)/2f);
		switch (action) {
			case ACTION.APPEAR:
				// Alpha written by DISAPPEAR painting; the APPEAR branches copy original pixels
				// instead of using it.
				newAlphaVelue=1f;
				break;
			case ACTION.DISAPPEAR:
				newAlphaVelue=0f;
				break;
		}
	}
	void CreateDummySprite(){
		originalSprite=transform.GetComponent<SpriteRenderer>().sprite;
		originalSpriteTexture=originalSprite.texture;
		int maskTextureWidth=originalSpriteTexture.width;
		int maskTextureHeight=originalSpriteTexture.height;
		// New RGBA32 texture without mipmaps, so pixel writes work whatever the source format is;
		// reading the source with GetPixels still needs it to be readable.
		maskedSpriteTexture=new Texture2D(maskTextureWidth,maskTextureHeight,TextureFormat.RGBA32,false);
		Color[] maskPixels=originalSprite.texture.GetPixels(0,0,maskTextureWidth,maskTextureHeight);
		if(action==ACTION.APPEAR){
			for(int i=0;i<maskPixels.Length;i++){
				// APPEAR starts with every pixel transparent, so only touched areas become
				// visible.
				maskPixels[i].a=0f;
			}
		}
		maskedSpriteTexture.SetPixels(maskPixels);
		maskedSpriteTexture.Apply();
		// Replaces the renderer's sprite with one over the editable texture, using the original
		// rect, a centred pivot and 100 pixels per unit.
		transform.GetComponent<SpriteRenderer>().sprite=Sprite.Create(maskedSpriteTexture,originalSprite.rect,new Vector2(0.5f,0.5f),100);
	}

	void Update(){

		if(Utility.isTouched()){
			touchPos=Utility.getPositionVector2();
			// CLICK paints once at the pointer when a new touch begins and this object's own
			// collider is among all colliders under the point.
			if(Utility.getTouched_Phase2D(0)==TouchPhase.Began &&
			   workOn==WORK_ON.CLICK && !detected){
				Collider2D[] colliders=Physics2D.OverlapPointAll(touchPos);
				for(int i=0;i<colliders.Length;i++){
					if(colliders[i]==this.GetComponent<Collider2D>()){
						Debug.Log("I found you"+transform.name);
						PaintIt(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
						detected=true;
						break;
					}
				}
			}else if(Utility.getTouched_Phase2D(0)==TouchPhase.Moved &&
			         workOn==WORK_ON.DRAG){
				Collider2D[] colliders=Physics2D.OverlapPointAll(touchPos);
				for(int i=0;i<colliders.Length;i++){
					if(colliders[i]==this.GetComponent<Collider2D>()){
						if(started){
							
							// Line through the previous and current pointer: y = slope*x + c. A
							// vertical move makes this float division yield infinity or NaN, so
							// that case is tested next and does not use slope.
							float slope=(Input.mousePosition.y -lastTouchMovePosition.y)/(Input.mousePosition.x-lastTouchMovePosition.x);
							float c=Input.mousePosition.y-slope*Input.mousePosition.x;
							if(Input.mousePosition.x-lastTouchMovePosition.x==0){
								float XX1=lastTouchMovePosition.x,YY1=lastTouchMovePosition.y,
								XX2=Input.mousePosition.x,YY2=Input.mousePosition.y;
								// Endpoints are swapped when needed so the loop always runs upward
								// from the lower point.
								if(YY1>YY2){
									XX2=lastTouchMovePosition.x;
									YY2=lastTouchMovePosition.y;
									XX1=Input.mousePosition.x;
									YY1=Input.mousePosition.y;
								}
								PaintIt(new Vector2(XX1,YY1));
								for(int y=(int)YY1+stepSize;y<=(int)YY2;y+=stepSize){
									PaintIt(new Vector2(XX1,y));
								}
							}else  if(slope>-1 && slope<1){
								float XX1=lastTouchMovePosition.x,YY1=lastTouchMovePosition.y,
								XX2=Input.mousePosition.x,YY2=Input.mousePosition.y;
								if(XX1>XX2){
									XX2=lastTouchMovePosition.x;
									YY2=lastTouchMovePosition.y;
									XX1=Input.mousePosition.x;
									YY1=Input.mousePosition.y;
								}
								PaintIt(new Vector2(XX1,YY1));
								float yy=YY1;
								for(int x=(int)XX1+stepSize;x<=(int)XX2;x+=stepSize){
									yy=slope*x+c;
									PaintIt(new Vector2(x,yy));
								}
							}else{
								// Steep lines step along y from the lower endpoint and move x by
								// stepSize/slope per step.
								float XX1=lastTouchMovePosition.x,YY1=lastTouchMovePosition.y,
								XX2=Input.mousePosition.x,YY2=Input.mousePosition.y;
								if(YY1>YY2){
									XX2=lastTouchMovePosition.x;
									YY2=lastTouchMovePosition.y;
									XX1=Input.mousePosition.x;
									YY1=Input.mousePosition.y;
								}
								PaintIt(new Vector2(XX1,YY1));
								float xx=XX1;
								for(int y=(int)YY1+stepSize;y<=(int)YY2;y+=stepSize){
									xx=xx+1/slope*stepSize;
									PaintIt(new Vector2(xx,y));
								}
								
							}

							// Remembers where this segment ended so the next Moved event continues
							// from it.
							lastTouchMovePosition=Input.mousePosition;
							maskedSpriteTexture.Apply();
						}else{
							// The first Moved event over the collider only stamps one point and
							// records where the line starts.
							started=true;
							lastTouchMovePosition=Input.mousePosition;
							PaintIt(new Vector2(Input.mousePosition.x,Input.mousePosition.y));

						}
						detected=true;
						break;
					}
				}

			}else if(Utility.getTouched_Phase2D(0)==TouchPhase.Ended || Utility.getTouched_Phase2D(0)==TouchPhase.Canceled){
				// A lifted or cancelled touch ends any drag, so the next drag starts a new line.
				if(detected){
					started=false;
					detected=false;
				}

			}
		}else{
			// With no touch at all, detected is cleared so CLICK can fire on the next press.
			detected=false;
		}
	}

	/// <summary>
	/// Stamps the brush centred on a screen point. Both branches convert the offset from
	/// rectPositionMin with AppController.getRWidth and use it as texture pixels, then call Apply,
	/// which uploads the whole texture for each stamp.
	/// </summary>
	void PaintIt(Vector2 touchPos){
		switch(action){
			case ACTION.APPEAR:
				Vector2 rdPos=new Vector2(touchPos.x-rectPositionMin.x,touchPos.y-rectPositionMin.y);
				Vector2 rdMin=new Vector2(AppController.getRWidth(rdPos.x)-brushTexture.width/2,AppController.getRWidth(rdPos.y)-brushTexture.height/2);
				Vector2 rdMax=new Vector2(AppController.getRWidth(rdPos.x)+brushTexture.width/2,AppController.getRWidth(rdPos.y)+brushTexture.height/2);

				int xMin=Mathf.RoundToInt(rdMin.x);
				int yMin=Mathf.RoundToInt(rdMin.y);
				int xMax=xMin+brushTexture.width;
				int yMax=yMin+brushTexture.height;

				// Clamps the brush rectangle to the texture; brushOffsetX and brushOffsetY are how
				// far the brush was cut off on the low side, used as the brush read offset.
				int clampedXmin=Mathf.Clamp(xMin,0,xMin);
				int clampedYmin=Mathf.Clamp(yMin,0,yMin);
				int clampedXmax=Mathf.Clamp(xMax,xMax,originalSpriteTexture.width);
				int clampedYmax=Mathf.Clamp(yMax,yMax,originalSpriteTexture.height);

				// With a 32-pixel brush, xMin -10 gives clampedXmin 0 and brushOffsetX 10; xMax 22
				// gives newWidth 22, so brush columns 10–31 line up with texture columns 0–21.
				int brushOffsetX=clampedXmin-xMin;
				int brushOffsetY=clampedYmin-yMin;
				int newWidth=clampedXmax-clampedXmin;
				int newHeight=clampedYmax-clampedYmin;

				var origPixels=originalSpriteTexture.GetPixels(clampedXmin,clampedYmin,newWidth,newHeight);
				var mskpixels=maskedSpriteTexture.GetPixels(clampedXmin,clampedYmin,newWidth,newHeight);
				var brshPixels=brushTexture.GetPixels(brushOffsetX,brushOffsetY,newWidth,newHeight);
				
				// Where the brush pixel is fully transparent the current masked pixel is kept; any
				// other brush alpha restores the original pixel completely.
				for(int e=0;e<origPixels.Length;e++){
					if(brshPixels[e].a==0f){
						origPixels[e]=mskpixels[e];
					}
				}
				maskedSpriteTexture.SetPixels(clampedXmin,clampedYmin,newWidth,newHeight,origPixels);
				maskedSpriteTexture.Apply();
				break;
			case ACTION.DISAPPEAR:
				rdPos=new Vector2(touchPos.x-rectPositionMin.x,touchPos.y-rectPositionMin.y);
				for(int i=0;i<brushTexture.width;i++){
					for(int j=0;j<brushTexture.height;j++){
						Vector2 point=new Vector2(AppController.getRWidth(rdPos.x)-brushTexture.width/2+i,AppController.getRWidth(rdPos.y)-brushTexture.height/2+j);
						// Only fully opaque brush pixels count, and targets must lie strictly
						// inside the texture; CeilToInt rounds the fractional position up to a
						// pixel index.
						if(brushTexture.GetPixel(i,j).a==1 && point.x<maskedSpriteTexture.width && point.x>0f && point.y<maskedSpriteTexture.height && point.y>0f){
							if(!isMaskColor){
								colorPixel=maskedSpriteTexture.GetPixel(Mathf.CeilToInt(point.x),Mathf.CeilToInt(point.y));
							}else{
								colorPixel=maskColor;
							}
							// Skips the write when the pixel already has the target alpha.
							if(colorPixel.a!=newAlphaVelue){
								colorPixel.a=newAlphaVelue;
								maskedSpriteTexture.SetPixel(Mathf.CeilToInt(point.x),Mathf.CeilToInt(point.y),colorPixel);
							}
						}
					}					
				}
				maskedSpriteTexture.Apply();
				break;
		}
	}
	/// <summary>
	/// Another way to stamp the brush: APPEAR copies the original pixel at each opaque point of the
	/// 2D brush copy, and DISAPPEAR matches PaintIt's DISAPPEAR branch.
	/// </summary>
	void EatIt(Vector2 touchPos){
		switch(action){
			case ACTION.APPEAR:
				
				Vector2 rdPos=new Vector2(touchPos.x-rectPositionMin.x,touchPos.y-rectPositionMin.y);
				for(int i=0;i<brushTexture.width;i++){
					for(int j=0;j<brushTexture.height;j++){

						Vector2 point=new Vector2(AppController.getRWidth(rdPos.x)-brushTexture.width/2+i,AppController.getRWidth(rdPos.y)-brushTexture.height/2+j);
						if(brushTextureColor[i,j].a==1f && point.x<maskedSpriteTexture.width && point.x>0f && point.y<maskedSpriteTexture.height && point.y>0f){
							if(!isMaskColor){
								colorPixel=originalSpriteTexture.GetPixel(Mathf.CeilToInt(point.x),Mathf.CeilToInt(point.y));
								maskCOlor=maskedSpriteTexture.GetPixel(Mathf.CeilToInt(point.x),Mathf.CeilToInt(point.y));
							}else{
								colorPixel=maskColor;
							}
							maskedSpriteTexture.SetPixel(Mathf.CeilToInt(point.x),Mathf.CeilToInt(point.y),colorPixel);
						}

					}						
				}
				maskedSpriteTexture.Apply();
				break;
			case ACTION.DISAPPEAR:
				rdPos=new Vector2(touchPos.x-rectPositionMin.x,touchPos.y-rectPositionMin.y);
				for(int i=0;i<brushTexture.width;i++){
					for(int j=0;j<brushTexture.height;j++){
						Vector2 point=new Vector2(AppController.getRWidth(rdPos.x)-brushTexture.width/2+i,AppController.getRWidth(rdPos.y)-brushTexture.height/2+j);
						if(brushTexture.GetPixel(i,j).a==1 && point.x<maskedSpriteTexture.width && point.x>0f && point.y<maskedSpriteTexture.height && point.y>0f){
							if(!isMaskColor){
								colorPixel=maskedSpriteTexture.GetPixel(Mathf.CeilToInt(point.x),Mathf.CeilToInt(point.y));
							}else{
								colorPixel=maskColor;
							}
							if(colorPixel.a!=newAlphaVelue){
								colorPixel.a=newAlphaVelue;
								maskedSpriteTexture.SetPixel(Mathf.CeilToInt(point.x),Mathf.CeilToInt(point.y),colorPixel);
							}
						}
					}					
				}
				maskedSpriteTexture.Apply();
				break;
		}
	}

}
