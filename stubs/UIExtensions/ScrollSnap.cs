// Stand-in for the UI extension pack's snapping scrollers (UnityEngine.UI.Extensions: ScrollSnap,
// HorizontalScrollSnap, VerticalScrollSnap). The pages are the children of the screens container
// (the ScrollRect's content, else this object); they are laid one page-size apart along the axis
// and the container is moved so that the current page is in view. A page change raises the
// start, changed and end events at once (there is no drawn glide). The current page follows its
// object when the container's children are reordered (as a loop scroll does).
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public abstract class ScrollSnapBase : MonoBehaviour
    {
        public RectTransform _screensContainer;
        public int StartingScreen;
        public GameObject[] ChildObjects = new GameObject[0];
        public UnityEvent OnSelectionChangeStartEvent = new UnityEvent();
        public UnityEvent<int> OnSelectionPageChangedEvent = new UnityEvent<int>();
        public UnityEvent<int> OnSelectionChangeEndEvent = new UnityEvent<int>();

        int page;
        GameObject pageObject;
        protected abstract bool horizontal { get; }

        public int CurrentPage
        {
            get => page;
            set { page = value; pageObject = null; }
        }

        protected virtual void Awake() => FindContainer();

        void FindContainer()
        {
            if (_screensContainer == null) _screensContainer = GetComponent<ScrollRect>()?.content;
            if (_screensContainer == null) _screensContainer = transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
        }

        public void Initialize()
        {
            FindContainer();
            CurrentPage = StartingScreen;
            UpdateLayout();
        }

        /// <summary>Takes the container's children as the pages again and puts the current page in view.</summary>
        public void UpdateLayout()
        {
            FindContainer();
            ChildObjects = _screensContainer.Cast<Transform>().Select(t => t.gameObject).ToArray();
            int at = pageObject == null ? -1 : Array.IndexOf(ChildObjects, pageObject);
            if (at >= 0) page = at;
            if (ChildObjects.Length > 0) page = Mathf.Clamp(page, 0, ChildObjects.Length - 1);
            pageObject = ChildObjects.Length > 0 ? ChildObjects[page] : null;
            Rect view = transform is RectTransform rt ? rt.rect : new Rect(0, 0, 0, 0);
            float step = horizontal ? view.width : view.height;
            if (step <= 0f) step = 100f;
            for (int i = 0; i < ChildObjects.Length; i++)
                ChildObjects[i].transform.localPosition = horizontal ? new Vector3(i * step, 0f, 0f) : new Vector3(0f, -i * step, 0f);
            _screensContainer.localPosition = horizontal ? new Vector3(-page * step, 0f, 0f) : new Vector3(0f, page * step, 0f);
        }

        public void GoToScreen(int screenIndex)
        {
            UpdateLayout();
            if (ChildObjects.Length == 0) return;
            screenIndex = Mathf.Clamp(screenIndex, 0, ChildObjects.Length - 1);
            if (screenIndex == page) return;
            OnSelectionChangeStartEvent.Invoke();
            PageChanging(screenIndex);
            CurrentPage = screenIndex;
            UpdateLayout();
            OnSelectionPageChangedEvent.Invoke(screenIndex);
            OnSelectionChangeEndEvent.Invoke(screenIndex);
            PageChanged(screenIndex);
        }

        public void ChangePage(int page) => GoToScreen(page);
        public void NextScreen() { UpdateLayout(); GoToScreen(page + 1); }
        public void PreviousScreen() { UpdateLayout(); GoToScreen(page - 1); }

        protected virtual void PageChanging(int page) { }
        protected virtual void PageChanged(int page) { }

        public void AddChild(GameObject go)
        {
            FindContainer();
            go.transform.SetParent(_screensContainer, false);
            UpdateLayout();
        }

        /// <summary>Takes every page out of the container (they are not destroyed) and hands them back.</summary>
        public void RemoveAllChildren(out GameObject[] childrenRemoved)
        {
            UpdateLayout();
            childrenRemoved = ChildObjects;
            foreach (GameObject go in childrenRemoved) go.transform.SetParent(null);
            CurrentPage = 0;
            UpdateLayout();
        }
    }

    public class HorizontalScrollSnap : ScrollSnapBase
    {
        protected override bool horizontal => true;
    }

    public class VerticalScrollSnap : ScrollSnapBase
    {
        protected override bool horizontal => false;
    }

    /// <summary>The older snapper: opens on startPage and then calls onStart; its own page events.</summary>
    public class ScrollSnap : ScrollSnapBase
    {
        public int startPage;
        public bool isDragBlocking;
        public UnityEvent<int> onChangingPage = new UnityEvent<int>();
        public UnityEvent<int> onChangedPage = new UnityEvent<int>();
        public Action onStart;

        protected override bool horizontal => true;

        void Start()
        {
            StartingScreen = startPage;
            Initialize();
            onStart?.Invoke();
        }

        protected override void PageChanging(int page) => onChangingPage.Invoke(page);
        protected override void PageChanged(int page) => onChangedPage.Invoke(page);
    }
}
