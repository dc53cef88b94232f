/*
 * Base class for main scenes kept resident by SceneManager. RegisterSceneManager adds the scene to
 * SceneManager.instantScene, moves its object into the main scene and marks it registered and
 * shown. After that, Show and Hide move the object between the main scene and the pool and call
 * Reinitialize or Cleanup. Each acts only when the scene is registered and in the opposite state.
 */
using UnityEngine;


public abstract class MainSceneBehaviour : MonoBehaviour, IReusable
{

    protected SceneManager thisSceneManager;
    private bool _show = false;
    private bool _register = false;

    public abstract void Initialize();
    public abstract void Reinitialize();
    public abstract void Cleanup();

    public void Show()
    {
        if (_show == false && _register == true)
        {
            SceneManager.MoveObject2MainScene(this.gameObject);
            Reinitialize();
            _show = !_show;
        }
    }
    public void Hide()
    {
        if (_show == true && _register == true)
        {
            Cleanup();
            SceneManager.MoveObject2ScenePool(this.gameObject);
            _show = !_show;
        }
    }
    public void Suicide()
    {
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
    }

    protected void RegisterSceneManager(string sceneName = null)
    {
        SceneManager.instantScene.Add(this);
        SceneManager.MoveObject2MainScene(this.gameObject);

        _register = true;
        _show = true;
        thisSceneManager = this.GetComponent<SceneManager>();
    }

}
