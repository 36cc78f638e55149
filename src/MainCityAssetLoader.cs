/*
 * Exposes the AssetLoader on the same GameObject through a static accessor. The accessor holds the
 * most recently awakened loader and is cleared whenever one is destroyed.
 */
using UnityEngine;


// 资源加载器
public class MainCityAssetLoader : MonoBehaviour
{

    private static MainCityAssetLoader _mainCityAssetLoader = null;

    private AssetLoader _assetLoader;

    public AssetLoader getAssetLoader()
    {
        return _assetLoader;
    }

    //保证中间不会被清理
    public static MainCityAssetLoader getInstance()
    {
        return _mainCityAssetLoader;
    }

    void Awake()
    {
        _mainCityAssetLoader = this;
        _assetLoader = GetComponent<AssetLoader>();
    }


    void OnDestroy()
    {
        _mainCityAssetLoader = null;
    }
}
