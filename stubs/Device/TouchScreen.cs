// Stand-in for the phone's touch screen and the UI event system: one finger whose press, drag and release
// reach the UI's pointer handlers in the order the event system sends them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class TouchScreen
    {
        /// <summary>Pixels a finger moves before a drag begins, unless the drag handler turns the threshold off.</summary>
        public const float DragThreshold = 10;

        private static PointerEventData _pointer;
        private static GameObject _pressed;

        /// <summary>Press and release on the object's centre; false when nothing there can be touched.</summary>
        public static bool Tap(GameObject target)
        {
            if (!Press(target, Vector2.zero))
                return false;
            Release(null);
            return true;
        }

        /// <summary>
        /// Puts the finger down at <paramref name="offset"/> pixels from the object's centre: pointer enter, down and
        /// the start of a possible drag. False when the object cannot be touched (inactive, on a disabled canvas or
        /// under a CanvasGroup that lets touches through).
        /// </summary>
        public static bool Press(GameObject target, Vector2 offset)
        {
            if (_pointer != null)
                Release(null);
            if (!Touchable(target))
                return false;

            var position = ScreenPoint(target) + offset;
            _pressed = target;
            _pointer = new PointerEventData(EventSystem.current) { position = position, pressPosition = position, pressEventCamera = Camera.main };
            Input.SetMouseButton(true, position);
            Hover(target);

            var down = Handler<IPointerDownHandler>(target);
            Execute<IPointerDownHandler>(down, h => h.OnPointerDown(_pointer));
            _pointer.pointerPress = down ?? Handler<IPointerClickHandler>(target);
            _pointer.pointerDrag = Handler<IDragHandler>(target);
            Execute<IInitializePotentialDragHandler>(_pointer.pointerDrag, h => h.OnInitializePotentialDrag(_pointer));
            return true;
        }

        /// <summary>Moves the held finger to <paramref name="offset"/> pixels from the pressed object's centre.</summary>
        public static bool Drag(Vector2 offset)
        {
            if (_pointer == null)
                return false;
            var position = ScreenPoint(_pressed) + offset;
            _pointer.delta = position - _pointer.position;
            _pointer.position = position;
            Input.SetMouseButton(true, position);
            if (_pointer.pointerDrag == null)
                return true;

            if (!_pointer.dragging)
            {
                if (_pointer.useDragThreshold && (position - _pointer.pressPosition).magnitude < DragThreshold)
                    return true;
                Execute<IBeginDragHandler>(_pointer.pointerDrag, h => h.OnBeginDrag(_pointer));
                _pointer.dragging = true;
                // Dragging something other than what was pressed ends the press: no click follows.
                if (_pointer.pointerPress != _pointer.pointerDrag)
                {
                    Execute<IPointerUpHandler>(_pointer.pointerPress, h => h.OnPointerUp(_pointer));
                    _pointer.pointerPress = null;
                }
            }
            Execute<IDragHandler>(_pointer.pointerDrag, h => h.OnDrag(_pointer));
            return true;
        }

        /// <summary>
        /// Lifts the finger, over <paramref name="over"/> when given (it is moved there first) or where it is:
        /// pointer up, then a click when it is still on what was pressed, else a drop; the end of a drag; pointer exit.
        /// </summary>
        public static bool Release(GameObject over)
        {
            if (_pointer == null)
                return false;
            if (over != null && over != _pressed)
            {
                Drag(ScreenPoint(over) - ScreenPoint(_pressed));
                Hover(over);
            }
            over = _pointer.pointerEnter;
            Input.SetMouseButton(false, _pointer.position);

            Execute<IPointerUpHandler>(_pointer.pointerPress, h => h.OnPointerUp(_pointer));
            var click = Handler<IPointerClickHandler>(over);
            if (_pointer.pointerPress != null && _pointer.pointerPress == click)
                Execute<IPointerClickHandler>(click, h => h.OnPointerClick(_pointer));
            else if (_pointer.dragging)
                Execute<IDropHandler>(Handler<IDropHandler>(over), h => h.OnDrop(_pointer));
            if (_pointer.dragging)
                Execute<IEndDragHandler>(_pointer.pointerDrag, h => h.OnEndDrag(_pointer));

            Hover(null);
            _pointer = null;
            _pressed = null;
            return true;
        }

        /// <summary>Active, on enabled canvases and not under a CanvasGroup that lets touches through.</summary>
        public static bool Touchable(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
                return false;
            for (var t = target.transform; t != null; t = t.parent)
            {
                if (t.GetComponents<Canvas>().Any(c => !c.enabled) || t.GetComponents<CanvasGroup>().Any(g => !g.blocksRaycasts))
                    return false;
            }
            return true;
        }

        /// <summary>Where the object is on the screen: the engine stand-in's camera maps screen pixels to world units one to one.</summary>
        private static Vector2 ScreenPoint(GameObject target)
        {
            return target.transform.position;
        }

        /// <summary>Pointer exit on the objects left, enter on the objects entered (each with its parents).</summary>
        private static void Hover(GameObject to)
        {
            var from = Chain(_pointer.pointerEnter);
            var into = Chain(to);
            foreach (var go in from.Except(into))
                Execute<IPointerExitHandler>(go, h => h.OnPointerExit(_pointer));
            _pointer.pointerEnter = to;
            foreach (var go in into.Except(from))
                Execute<IPointerEnterHandler>(go, h => h.OnPointerEnter(_pointer));
        }

        private static List<GameObject> Chain(GameObject go)
        {
            var chain = new List<GameObject>();
            for (var t = go != null ? go.transform : null; t != null; t = t.parent)
                chain.Add(t.gameObject);
            return chain;
        }

        /// <summary>The object, or its nearest parent, that has an enabled component handling <typeparamref name="T"/>.</summary>
        private static GameObject Handler<T>(GameObject go) where T : IEventSystemHandler
        {
            for (var t = go != null ? go.transform : null; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Any())
                    return t.gameObject;
            }
            return null;
        }

        private static IEnumerable<T> Handlers<T>(GameObject go)
        {
            return go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled);
        }

        /// <summary>Calls every handler on the object; an exception is logged and the others still run.</summary>
        private static void Execute<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
        {
            if (go == null)
                return;
            foreach (var handler in Handlers<T>(go).ToArray())
            {
                try
                {
                    call(handler);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
