/*
 * Layers a back stack over TStateManager. Scenes register under enum keys, Change switches scenes
 * through the state manager and then updates the list of scenes to return to, and Return pops the
 * newest entry and forces a switch back to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TSceneManager<EScene> where EScene : struct, IComparable, IConvertible, IFormattable
{
    #region 내부 타입 : IScene
    public interface IScene : IState
    {
        bool isRootScene { get; }
        bool isBackScene { get; }
    }
    #endregion

    #region 멤버 변수
    protected TStateManager<EScene> sceneMgr;
    protected List<EScene> sceneStack;
    #endregion

    #region 멤버 변수 : 프로퍼티
    public EScene currentScene { get { return sceneMgr.currentState; } }
    public TSceneManager<EScene>.IScene currentObject { get { return this.sceneMgr.currentObject as TSceneManager<EScene>.IScene; } }
    public EScene previousScene { get { return sceneMgr.previousState; } }
    public TSceneManager<EScene>.IScene previousObject { get { return this.sceneMgr.previousObject as TSceneManager<EScene>.IScene; } }

    public int stackCount { get { return null == sceneStack ? 0 : sceneStack.Count; } }
    #endregion

    #region 멤버 함수
    public TSceneManager(IEqualityComparer<EScene> comparer = null, int stack_capacity = 8)
    {
        sceneMgr = new TStateManager<EScene>(comparer);
        sceneStack = new List<EScene>(stack_capacity);
    }

    public bool Initialize()
    {
        return true;
    }

    public void Destroy()
    {
        sceneStack.Clear();
        sceneMgr.Destroy();
    }

    public void Update()
    {
        sceneMgr.Update();
    }

    public IState Find(EScene eScene)
    {
        return sceneMgr.Find(eScene);
    }

    public void Add(EScene eScene, TSceneManager<EScene>.IScene oScene)
    {
        sceneMgr.Add(eScene, oScene);
    }

    public void Remove(EScene eScene)
    {
        sceneMgr.Remove(eScene);
    }

    public bool Change(EScene eScene, bool force)
    {
        if (false == sceneMgr.ChangeState(eScene, force)) { return false; }
        if (null == this.currentObject) { return false; }

        // Order matters here. A root scene empties the stack, then the target scene is removed
        // from the stack, and only then is the scene just left pushed, if it is marked isBackScene
        // and the new scene isn't root. Example with A as root and B and C marked isBackScene: A→B
        // pushes A, B→C gives [A, B], and C→A clears the stack.
        if (this.currentObject.isRootScene == true) { this.sceneStack.Clear(); } // sceneStack 초기화  
        if (0 < this.sceneStack.Count) { this.sceneStack.Remove(currentScene); } // sceneStack에서 현재 변경되는 Scene 삭제
        if (false == this.currentObject.isRootScene && null != this.previousObject && true == this.previousObject.isBackScene) { this.sceneStack.Add(this.previousScene); } // sceneStack에 이전 Scene 추가
        return true;
    }

    public bool Return()
    {
        if( this.sceneStack.Count < 1 ) { return false; }

        // Return takes the last-pushed scene and forces the change even when that scene is already
        // current; the change itself doesn't push anything, so the entry is simply consumed.
        EScene eScene = this.sceneStack[ this.sceneStack.Count - 1 ];
        this.sceneStack.RemoveAt( this.sceneStack.Count - 1 );

        if (false == this.sceneMgr.ChangeState(eScene, true)) { return false; }
        if (null == this.currentObject) { return false; }
        return true;
    }
    #endregion
}
