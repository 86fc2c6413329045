/*
 * Static UI helpers built around the camera that renders the NGUI layer. They convert between
 * screen, viewport and NGUI world space, keep a menu on screen, pick NGUI colliders by raycast,
 * and track open PopupMenus on a stack. The camera is found once and cached, and every conversion
 * reads it through that property.
 */
using System.Collections;
using UnityEngine;

public class UIManager
{
		private static UICamera nguiCamera_ = null;
		
		private static Stack uiMenuStack = new Stack();

		public static UICamera nguiCamera
		{
			get
			{
				// The lookup repeats on each access until it finds a camera, so a null result is
				// never cached.
				if(nguiCamera_ == null)
				{
					nguiCamera_ = UICamera.FindCameraForLayer(LayerMask.NameToLayer("NGUI"));
				}
				return nguiCamera_;
			}
		}
		
		public static float SqrDistanceInViewportCoords(Vector2 pos1, Vector2 pos2)
		{
			// Dividing by the screen size makes the distance resolution-independent: a horizontal
			// move of half the screen width gives dx = 0.5 and a result of 0.25.
			float dx = (pos2.x - pos1.x) / Screen.width;
			float dy = (pos2.y - pos1.y) / Screen.height;
			return (dx*dx + dy*dy);
		}
		
		public static Vector2 ScreenSpace2NGUISpace(Vector2 screenPoint)
		{	
			// GetPoint(0) is the ray's origin, the screen point placed on the camera's near plane;
			// the Vector2 return drops its z.
			return nguiCamera.camera.ScreenPointToRay (new Vector3 (screenPoint.x, screenPoint.y, 0)).GetPoint (0);
		}
		
		public static Vector2 CameraPosition2NGUISpace(Camera camera, Vector3 worldPosition)
		{
			Vector3 pos = camera.WorldToViewportPoint(worldPosition);
			
			return nguiCamera.camera.ViewportPointToRay(pos).GetPoint(0);
		}
	
		public static Vector2 NGUIAbsolutePosition2CameraSpace(Camera camera, Vector3 uiPosition)
		{
			Vector3 pos = nguiCamera.camera.WorldToViewportPoint(uiPosition);
			
			return camera.ViewportPointToRay(pos).GetPoint(0);
		}
		
		public static Vector2 NGUIScreenCenter()
		{
			return (Vector2)UICamera.currentCamera.transform.position;
		}
		
		public static Vector2 NGUIAbsolutePosition(Vector2 touchPosition, Transform menu)
		{
			Ray ray = nguiCamera.camera.ScreenPointToRay (new Vector3 (touchPosition.x, touchPosition.y, 0));
			
			Vector2 absTouchPosition = ray.GetPoint (0);
			
			ray = nguiCamera.camera.ViewportPointToRay(Vector2.one);	// top right
			Vector3 topCorner = (Vector2)(ray.GetPoint(0));
			
			ray = nguiCamera.camera.ViewportPointToRay(Vector2.zero);	// bottom left
			Vector3 bottomCorner = (Vector2)(ray.GetPoint(0));
			
			Bounds menuBounds = NGUIMath.CalculateAbsoluteWidgetBounds(menu.transform);
			
			// Extents are half the menu's size, so insetting the corners by them keeps a menu
			// centred on the result wholly inside the visible area.
			absTouchPosition.x = Mathf.Clamp(absTouchPosition.x, bottomCorner.x + menuBounds.extents.x,
			                                 						topCorner.x - menuBounds.extents.x);
			absTouchPosition.y = Mathf.Clamp(absTouchPosition.y, bottomCorner.y + menuBounds.extents.y,
			                                 						topCorner.y - menuBounds.extents.y);
			return absTouchPosition;
		}
		
		public static Collider PickNGUIWidgetAtPosition(Vector2 screenPosition)
		{
			RaycastHit hitInfo = new RaycastHit();
			RaycastUtils.Reset(ref hitInfo);
			
			Ray ray = nguiCamera.camera.ScreenPointToRay(screenPosition);
			 
			// The cast length is the camera's depth range and the mask holds only the NGUI layer,
			// so other geometry is never picked.
			bool gotHit = Physics.Raycast(ray, out hitInfo, 
			                              (nguiCamera.camera.farClipPlane - 
			                               nguiCamera.camera.nearClipPlane), 
											1 << LayerMask.NameToLayer("NGUI"));
			if(gotHit)
			{
				return hitInfo.collider;
			}
			else
			{
				return null;
			}
		}
		
		// ui menu stack functions
		public static PopupMenu TopMostMenu()
		{
			if(uiMenuStack.Count > 0)
			{
				return (PopupMenu)uiMenuStack.Peek();
			}
			else
			{
				return null;
			}
		}

		public static void PushMenu(PopupMenu menu)
		{
			uiMenuStack.Push(menu);
		}
		
		public static PopupMenu PopMenu(PopupMenu expectedMenu)
		{
			// Pop throws on an empty stack. A mismatch only logs an error; the popped menu stays
			// removed and is still returned.
			PopupMenu menu = (PopupMenu)uiMenuStack.Pop();
			if(expectedMenu != null)
			{
				if(menu != expectedMenu)
				{
					Debug.LogError("Unexpected menu popped: expected " + expectedMenu.name + ", found " +  menu.name);
				}
			}
			return menu;
		}

		public static void clearMenuStack()
		{
			uiMenuStack.Clear ();
		}

		public delegate void UICallback(string userData);
}
