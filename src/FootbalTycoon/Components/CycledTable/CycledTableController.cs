/*
 * Shows a horizontally swipeable carousel of cells, and only the current cell and its two
 * wrap-around neighbours are placed and visible. OnApplyModel destroys any earlier cells, measures
 * the scroll width once and builds one cell per cell model. Dragging with the first mouse button
 * moves a normalized scroll value. The ScrollValue setter repositions the three cells and, at -1
 * or 1, advances or rewinds the model's index and resets to 0. On release a tween settles the
 * value at -1, 0 or 1 with dragging disabled, and model changes reassign the trio, hide every
 * other cell and raise TabIndexChanged.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FootbalTycoon.UI.Components;
using SyroLio;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.Components.CycledTable {
    public sealed class CycledTableController : MGComponentWithModel<CycledTableModel> {
        [SerializeField] private Transform _startPositionTransform;
        [SerializeField] private Transform _endPositionTransform;

        public event Action ScrollOverrideActivated;
        public event Action ScrollEnded;
        public event Action Loaded;
        public event Action<int> TabIndexChanged;

        /// <summary>
        /// The three cells currently laid out: front at the centre, left one scroll width to its
        /// left, right one scroll width to its right; SetCells reassigns them from the model's
        /// indices.
        /// </summary>
        private CycledTableCell _frontCellController;
        private CycledTableCell _leftCellController;
        private CycledTableCell _rightCellController;

        /// <summary>
        /// Screen-pixel distance the pointer must move from where the press started before the drag
        /// counts as horizontal (scroll) or vertical (cancel).
        /// </summary>
        private const float kDraggingThreshold = 50;
        /// <summary>
        /// Scroll values at which a whole page has been swiped and the index changes.
        /// </summary>
        private const float kLeftScrollBorderValue = -1f;
        private const float kRightScrollBorderValue = 1f;
        /// <summary>
        /// On release, a scroll value beyond plus or minus 0.1 completes the page turn; anything
        /// closer to 0 snaps back.
        /// </summary>
        private const float kScrollTransitionThreshold = 0.1f;
        /// <summary>
        /// Seconds the settling tween takes for one full unit of scroll distance; shorter distances
        /// scale it down proportionally.
        /// </summary>
        private const float kSmoothnessTweenerTime = 0.4f;

        private Vector2 _initialDragPosition;
        private Vector2 _lastDragPosition;
        private Tweener _smoothnessTweener;
        /// <summary>
        /// Horizontal distance between the start and end transforms in local units, measured on the
        /// first applied model; one unit of scroll value equals this distance.
        /// </summary>
        private float? _scrollWidth;

        private bool _isDragDisabled;
        private bool _isDragging;
        /// <summary>
        /// Set once a drag passes the horizontal threshold; after that every movement scrolls
        /// without the threshold being checked again.
        /// </summary>
        private bool _scrollLockedIn;

        private List<CycledTableCell> _cells = new List<CycledTableCell>();
        /// <summary>
        /// Set while a cell reports a scroll block; OnUpdate then ignores all pointer input.
        /// </summary>
        private bool _isScrollingDisabledViaChild;
        private float _scrollValue;

        public CycledTableCell FrontCellController => _frontCellController;

        /// <summary>
        /// Offset of the front cell in scroll widths. The cells are repositioned before the border
        /// checks. At -1 or below the right cell has reached the centre, so CurrentIndex rises by
        /// one; at 1 or above it falls by one. The recursive set to 0 then lays the cells out at
        /// rest.
        /// </summary>
        private float ScrollValue {
            get => _scrollValue;
            set {
                _scrollValue = value;
                SetAllCellPositions(value);
                if (value <= kLeftScrollBorderValue) {
                    Model.CurrentIndex += 1;
                    Model.SetChanged();
                    ScrollValue = 0f;
                } else if (value >= kRightScrollBorderValue) {
                    Model.CurrentIndex -= 1;
                    Model.SetChanged();
                    ScrollValue = 0f;
                }
            }
        }

        protected override void OnStart() {
            base.OnStart();
            Loaded.SafeInvoke();
        }

        /// <summary>
        /// Kill(false) stops a running tween without jumping it to its end value, so no page turn
        /// is triggered during teardown; cells are unsubscribed here but not destroyed.
        /// </summary>
        protected override void OnReleaseResources() {
            base.OnReleaseResources();
            if (_smoothnessTweener != null) {
                _smoothnessTweener.Kill(false);
            }

            foreach (CycledTableCell cell in _cells) {
                cell.ScrollBlockSetActive -= OnScrollBlockSetActive;
            }
        }

        /// <summary>
        /// A null model leaves the existing cells in place. Otherwise drag state is reset, earlier
        /// cells are unsubscribed and destroyed, and a fresh set is built for the new model.
        /// </summary>
        protected override void OnApplyModel(CycledTableModel model) {
            base.OnApplyModel(model);
            if (model == null) {
                return;
            }

            _isDragDisabled = false;
            _isDragging = false;

            // Measured only once, so later moves of the start or end transforms are not picked up.
            if (!_scrollWidth.HasValue) {
                _scrollWidth = Math.Abs(_endPositionTransform.localPosition.x - _startPositionTransform.localPosition.x);
            }

            foreach (CycledTableCell cell in _cells) {
                cell.ScrollBlockSetActive -= OnScrollBlockSetActive;
                Destroy(cell.gameObject);
            }

            _cells.Clear();
            InitializeCells(model);
        }

        /// <summary>
        /// Reassigns the front, left and right cells for the new index, hides every cell outside
        /// that trio, lays the trio out at rest and reports the index.
        /// </summary>
        protected override void OnModelChanged(CycledTableModel model) {
            SetCells(model);
            SetCellsActiveStatus(model);
            SetAllCellPositions(0f);
            TabIndexChanged.SafeInvoke(model.CurrentIndex);
        }

        /// <summary>
        /// Polls the first mouse button each frame instead of using event-system drag callbacks;
        /// press, hold and release map to begin, drag and end.
        /// </summary>
        protected override void OnUpdate() {
            base.OnUpdate();

            if (_isScrollingDisabledViaChild) {
                return;
            }

            if (Input.GetMouseButtonDown(0)) {
                OnBeginDrag(Input.mousePosition);
            } else if (Input.GetMouseButton(0)) {
                OnDrag(Input.mousePosition);
            } else if (Input.GetMouseButtonUp(0)) {
                OnEndDrag();
            }
        }

        /// <summary>
        /// Keeps the press in screen space for the threshold checks and in this transform's local
        /// space for the per-frame deltas.
        /// </summary>
        private void OnBeginDrag(Vector2 pointerPosition) {
            if (_isDragDisabled) {
                return;
            }

            _isDragging = true;
            _scrollLockedIn = false;
            _initialDragPosition = pointerPosition;
            Vector3 pointerWorldPosition = Camera.main.ScreenToWorldPoint(pointerPosition);
            _lastDragPosition = transform.InverseTransformPoint(pointerWorldPosition);
        }

        private void OnDrag(Vector2 pointerPosition) {
            if (_isDragDisabled || !_isDragging || Model == null) {
                return;
            }

            Vector3 pointerWorldPosition = Camera.main.ScreenToWorldPoint(pointerPosition);
            Vector3 pointerPositionInContainer = transform.InverseTransformPoint(pointerWorldPosition);
            // Per-frame movement in local units is converted to scroll value; for example, with a
            // scroll width of 800, moving 200 units right adds 0.25.
            float lastFrameDragValue = pointerPositionInContainer.x - _lastDragPosition.x;
            float scrollDelta = lastFrameDragValue / _scrollWidth.Value;

            if (_scrollLockedIn) {
                float newValue = ScrollValue + scrollDelta;
                // At index 0 only negative values (toward the next cell) are accepted, and at the
                // last actual index only positive ones, so dragging never wraps past either end.
                // Middle indices accept any value. ActualCellCount, not the list length, defines
                // the last index.
                if (Model.CurrentIndex == 0 && newValue < 0 ||
                    Model.CurrentIndex == Model.ActualCellCount - 1 && newValue > 0 ||
                    (Model.CurrentIndex > 0 && Model.CurrentIndex < Model.ActualCellCount - 1)) {
                    ScrollValue = newValue;
                }
            } else {
                // Until locked in, horizontal travel past the threshold starts scrolling and
                // raises ScrollOverrideActivated, and vertical travel past it ends the gesture.
                if (Mathf.Abs(pointerPosition.x - _initialDragPosition.x) > kDraggingThreshold) {
                    float newValue = ScrollValue + scrollDelta;
                    if (Model.CurrentIndex == 0 && newValue < 0 ||
                        Model.CurrentIndex == Model.ActualCellCount - 1 && newValue > 0 ||
                        (Model.CurrentIndex > 0 && Model.CurrentIndex < Model.ActualCellCount - 1)) {
                        ScrollOverrideActivated.SafeInvoke();
                        _scrollLockedIn = true;
                        ScrollValue = newValue;
                    }
                } else if (Mathf.Abs(pointerPosition.y - _initialDragPosition.y) > kDraggingThreshold) {
                    // Clearing _isDragging first makes OnEndDrag return at once, so the gesture is
                    // dropped without a tween.
                    _isDragging = false;
                    OnEndDrag();
                }
            }

            // Updated even when the new value was rejected, so the next delta is measured from
            // here.
            _lastDragPosition = pointerPositionInContainer;
        }

        /// <summary>
        /// Picks where the release settles and scales the tween time by the remaining distance. At
        /// 0.3 the target is 1, taking (1 - 0.3) * 0.4 = 0.28 s; at -0.05 the value returns to 0 in
        /// 0.02 s.
        /// </summary>
        private void OnEndDrag() {
            if (_isDragDisabled || !_isDragging) {
                return;
            }

            float targetValue;
            float duration;
            if (ScrollValue > kScrollTransitionThreshold) {
                targetValue = kRightScrollBorderValue;
                duration = (kRightScrollBorderValue - ScrollValue) * kSmoothnessTweenerTime;
            } else if (ScrollValue < kScrollTransitionThreshold * -1) {
                targetValue = kLeftScrollBorderValue;
                duration = (ScrollValue - kLeftScrollBorderValue) * kSmoothnessTweenerTime;
            } else {
                duration = Math.Abs(ScrollValue) * kSmoothnessTweenerTime;
                targetValue = 0;
            }

            StartSmoothingTween(targetValue, duration);
            // Raised when the settling tween starts, not when it finishes.
            ScrollEnded.SafeInvoke();
        }

        /// <summary>
        /// Builds one inactive cell per cell model under this transform and subscribes to its
        /// scroll block event. Index 0 is set directly, without SetChanged, and setting ScrollValue
        /// to 0 then positions and activates the first trio.
        /// </summary>
        private void InitializeCells(CycledTableModel model) {
            foreach (CycledTableCellModel cellModel in model.CellModelsList) {
                var controller = PrefabFactory.CreateInstance(cellModel.ControllerType) as CycledTableCell;
                controller.Container = this;
                controller.Model = cellModel;
                controller.transform.SetParent(transform, false);
                controller.gameObject.SetActive(false);
                _cells.Add(controller);

                controller.ScrollBlockSetActive += OnScrollBlockSetActive;
            }

            model.CurrentIndex = 0;
            // Must come before the ScrollValue assignment, which positions these three references.
            SetCells(model);
            ScrollValue = 0f;
        }

        private void SetCells(CycledTableModel model) {
            _leftCellController = _cells[model.LeftCellIndex];
            _frontCellController = _cells[model.CurrentIndex];
            _rightCellController = _cells[model.RightCellIndex];
        }

        /// <summary>
        /// Activates the cell and places it at its offset in scroll widths while keeping its local
        /// y; -1 puts it one full width left of the centre.
        /// </summary>
        private void SetCellPosition(CycledTableCell cell, float adjustedScrollValue) {
            cell.gameObject.SetActive(true);

            float cellPositionOffset = _scrollWidth.Value * adjustedScrollValue;
            cell.transform.localPosition = new Vector2(cellPositionOffset, cell.transform.localPosition.y);
        }

        private void SetAllCellPositions(float scrollValue) {
            SetCellPosition(_leftCellController, scrollValue - 1f);
            SetCellPosition(_frontCellController, scrollValue);
            SetCellPosition(_rightCellController, scrollValue + 1f);
        }

        /// <summary>
        /// Hides every cell except the front, left and right indices the model reports.
        /// </summary>
        private void SetCellsActiveStatus(CycledTableModel model) {
            for (int i = 0; i < _cells.Count; i++) {
                _cells[i].gameObject.SetActive(model.ActiveCells.Contains(i));
            }
        }

        /// <summary>
        /// Dragging stays disabled until the tween completes. The tween writes through ScrollValue,
        /// so ending at plus or minus 1 triggers the index change and the reset to 0.
        /// </summary>
        private void StartSmoothingTween(float endValue, float duration) {
            _isDragDisabled = true;
            _smoothnessTweener = DOTween.To(() => ScrollValue, x => ScrollValue = x, endValue, duration)
                .SetEase(Ease.OutSine)
                .Play()
                .OnComplete(OnSmoothingTweenFinished);
        }

        private void OnSmoothingTweenFinished() {
            _isDragging = false;
            _isDragDisabled = false;
        }

        /// <summary>
        /// Lets a cell block all pointer handling of this table; on unblocking, each cell model is
        /// marked changed.
        /// </summary>
        private void OnScrollBlockSetActive(bool isBlocked) {
            _isScrollingDisabledViaChild = isBlocked;
            if (!isBlocked && Model != null) {
                foreach (CycledTableCellModel cellModel in Model.CellModelsList) {
                    cellModel.SetChanged();
                }
            }
        }
    }
}
