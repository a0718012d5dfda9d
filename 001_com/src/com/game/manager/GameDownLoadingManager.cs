using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using UnityEngine;
using Assets.Scripts.com.game.module.DownloadGift;
using com.game.data;
using com.game.module.map;
using com.game.start;


namespace com.game.manager
{
	public class GameDownLoadingManager
	{
		private static GameDownLoadingManager _instance;

		public GameDownLoadingManager ()
		{
			unlimitList = new List<DownLoadItem> ();
			replaceAssets = new Dictionary<string,AssetBundleLoader> ();
			_currentResultStr = string.Empty;
		}

		public bool clickStop = false;

		#region wait


		private const float waitTime = 0.5f;
		bool needWait = false;
		private bool isForceDown = false;
		
		public bool haveShowTip = false;
		
		private bool CanSubPackDownload()
		{
			if (!AppStart.isSubPackage) {
				return false;
			}
			
			if (Singleton<MapMode>.Instance.IsChangingScene) {
				return false;
			}
			if (Singleton<MapMode>.Instance.IsFirstInToScene) {
				return false;
			}
			if (needWait) {
				return false;
			}
			if (IsUnlimit()) {
				return true;
			}
			return OpenLevelLimitManager.CheckOpenState(292, false);
		}
		
		private bool NeesShowTip()
		{
			return false;
		}
		
		List<DownLoadItem> unlimitList;
		private bool IsUnlimit()
		{
			int index = _downList.Count - 1;
			if (index > 0) {
				DownLoadItem item = _downList [index];
				return unlimitList.Contains (item);
			}
			return false;
		}
		
		public void ShowDownLoadTip()
		{
			if (NeesShowTip()) {
				haveShowTip = true;
				Singleton<DownloadTip>.Instance.OpenView();
			}
		}
		
		private bool initData = false;
		
		public static string SubPkgDir
		{
			get {
				return Main.VersionStr + "_" + Main.SubPkgVer;
			}
		}
		
		public void DownLoad()
		{
			if (CanSubPackDownload()) {
				instance.Update ();
			}
		}
		
		#endregion

		public static GameDownLoadingManager instance {		
			get {
				if (_instance == null) {
					_instance = new GameDownLoadingManager ();
					_instance.init ();
				}
				return _instance;
			}
		}

		public delegate void ErrorHandler (string str);

		public ErrorHandler Handler;

		private DownLoadItem _currentItem = null;

		private bool _isLoading = false;

		private string _currentResultStr = null;

		public WWW _currentWWW = null;

        public bool AutoDownLoad = false;

		public int totalCount = 0;			//总数（初始就增量包）

		
		private List<DownLoadItem> _downList;	//下载队列
		
		private List<DownLoadItem> _errList;		//下载出错列表
		
		private bool _downloadFinish = false;		//所有下载完成

        private Dictionary<string,AssetBundleLoader> replaceAssets;

        private string _domain;			


		#region 外部调用接口
        public void AddAssetBundleLoader(string key, AssetBundleLoader loader)
        {
            if (!replaceAssets.ContainsKey(key))
            {
                replaceAssets.Add(key,loader);
            }
        }

        public bool IsReplaceAsset(string url)
        {
            return replaceAssets.ContainsKey(url);
        }

        public AssetBundleLoader RemoveAssetBundleLoader(string key)
        {
            AssetBundleLoader loader = null;
            if (replaceAssets.ContainsKey(key))
            {
                loader = replaceAssets[key];
                replaceAssets.Remove(key);
                return loader;
            }
            return loader;
        }

        private void DownLoadForce(string url)
        {
            isForceDown = true;
            DownLoadImmediately(url);
            Update();
            isForceDown = false;
        }

        public bool CheckNeedDownLoad(string url)
        {
            DownLoadItem item = FindItem(url);
            if (item != null)
            {
                DownLoadForce(url);
                return true;
            }
            return false;
        }

        public bool CheckNeedForceLoad(string url)
        {
            DownLoadItem item = FindItem(url);
            if (item != null && item.popTip)
            {
                DownLoadForce(url);
                return true;
            }
            return false;
        }

        public void Update()
	    {
	        if (_downloadFinish || !initData)
	        {
				return;
			}
			
			bool autoDown = false;
			if (!clickStop) {
				autoDown = true;
			}
			
			if (!AutoDownLoad && !autoDown && !isForceDown)
			{
				return;
			}
	        
	        if (_isLoading)
	        {
	            if (!string.IsNullOrEmpty(_currentResultStr) && Handler != null)
	            {
	                _downloadFinish = true;
	                Handler(_currentResultStr);
	            }

	            return;
	        }

	        if (_downList.Count == 0)
	        {
	            _downloadFinish = true;
		        return;
		    }
		    
			int index = _downList.Count - 1;
			DownLoadItem item = _downList[index];
	        if (IsExists(item.url))
	        {
	            _downList.RemoveAt(index);
	            if (unlimitList.Contains(item))
	            {
	                unlimitList.Remove(item);
	            }
                return;
            }
            _isLoading = true;
            CoroutineManager.StartCoroutine(StartDownLoadItem(item), true);
        }
       
        /// 立即下载    
		public void DownLoadImmediately(string url)
		{
			DownLoadItem item = FindItem(url);
			if (item != null)
			{
				_downList.Remove(item);
				_downList.Add(item);
				if (!unlimitList.Contains(item))
				{
					unlimitList.Add(item);
				}
			}
		}
        
		public DownLoadItem GetDownLoadItem(string url)
		{
	        DownLoadItem item = FindItem(url);
	        if (item != null)
	        {
	            return item;
	        }
	        return null;
		}

		public DownLoadItem FindFromErrList (string url)
		{
			foreach (var item in _errList) 
			{
				if (item.url == url) 
				{
					return item;
				}
			}
			return null;
		}
#endregion


	    private DownLoadItem FindItem(string url)
	    {
	        foreach (var item in _downList)
	        {
	            if (item.url == url)
	            {
	                return item;
	            }
	        }
	        return null;
	    }

#if UNITY_EDITOR || UNITY_STANDALONE_WIN
		static string FINISH_TAG = "IS_DOWNLOAD_FINISH";
#elif UNITY_IPHONE
		static string FINISH_TAG = "IS_DOWNLOAD_FINISH";
#elif UNITY_ANDROID
		static string FINISH_TAG = "IS_DOWNLOAD_FINISH";
#endif
		
        private bool IsExists(string url)
        {
			string localpath = Application.persistentDataPath + "/" + url;
			string assetPath = Application.streamingAssetsPath + "/" + url;

			return System.IO.File.Exists(localpath) || System.IO.File.Exists(assetPath);
        }

        private IEnumerator StartDownLoadItem(DownLoadItem item)
        {
            _currentItem = item;
            WWW link = new WWW(_domain + "/" + item.url);
            _currentWWW = link;
            float preTime = Time.time;
            bool timeout = false;
	        float TIMEOUT = 45f;
	        if (item.times > 0)
	        {
		        TIMEOUT = 90f;
	        }
	        while (!link.isDone)
	        {
                if (Time.time - preTime > TIMEOUT)
                {
                    timeout = true;
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }
            if (timeout)
            {
                item.times++;
                _downList.Remove(item);
	            if (item.times >= DownLoadItem.MAX_TIMES)
	            {
					_errList.Add(item);
                	Debug.LogError("===资源请求超时" + _domain + "=======" + item.url);
                }
	            else
	            {
		            Debug.LogError("===资源第" + item.times+"次请求超时" + _domain + "=======" + item.url);
		            _downList.Insert(0, item);
                }
                _isLoading = false;
            }
            else
            {
                if (link.error != null)
                {
                    _errList.Add(item);
                    _downList.Remove(item);
                    Debug.LogError("===资源不存在" + _domain + "=======" + item.url);
                    _isLoading = false;
                }
                else
                {
                    string storePath = Application.persistentDataPath;
                    if (!CreateFile(storePath, item.url, link.bytes))
                    {
                        _currentResultStr = "create file fail:" + item.url;
                        _errList.Add(item);
                        _downList.Remove(item);
                        _isLoading = false;
                    }
                    else
                    {
                        _downList.Remove(item);
                        var loader = RemoveAssetBundleLoader(item.url);
                        if( loader != null )
                        {
                            AssetManager.Instance.RemoveGCache(item.url);
                            loader.UnloadAssetBundle(false);
                        }
	                    _isLoading = false;
                    }
                }
            }
	        link.Dispose();
	        _currentWWW = null;
        }

		private int SortDownList(DownLoadItem a, DownLoadItem b)
		{
			if (a.level == b.level) 
			{
				return a.id == b.id ? 0 : (a.id < b.id ? 1 : -1);
			}
			return a.level < b.level ? 1 : -1;
		}
		
		public int DownCount()
		{
			return totalCount - _downList.Count - ErrorCount();
		}
		
		public int ErrorCount()
		{
			return _errList.Count;
		}
		
		private void ResetWait()
		{
			needWait = false;
		}
		
		public DownLoadItem GetCurrDown()
		{
			return _currentItem;
		}

		public string GetCurrentItemUrl()
		{
		    if (_currentItem != null)
		    {
		        return _currentItem.url;
		    }

		    return string.Empty;
		}

		public float GetCurrentProgress()
		{
		    try
		    {
                if( null != _currentWWW )
                    return _currentWWW.progress;
		    }
		    catch
		    {
                return 0.0f;
		    }
            return 0.0f;
		}

	    public float GetCurrentDownloaded()
	    {
	        try
	        {
                if( null != _currentWWW )
                    return _currentWWW.bytesDownloaded;
	        }
	        catch (Exception)
	        {
	            return 0.0f;
	        }
            return 0.0f;
	    }

		

		private void init()
		{
			_downList = new List<DownLoadItem> ();
			_errList = new List<DownLoadItem> ();
			_domain = ClientUpdate.domain + "/" + SubPkgDir;
			if (AppStart.isSubPackage)
			{
				InitData();
			}
		}
		
		private void InitData()
		{
			if (!initData && BaseDataMgr.instance.inited)
			{
				initData = true;
				List<SysSubcontractVo> datas = BaseDataMgr.instance.GetDataListByType<SysSubcontractVo>();
				for (int i = 0;i < datas.Count;i++)
				{
					if (IsExists(datas[i].url))
					{
						continue;
					}
					DownLoadItem item = new DownLoadItem();
					SysSubcontractVo data = datas[i];
					item.url = data.url;
					item.rePlaceUrl = data.re_url;
					item.level = data.priority;
					item.id = data.id;
					item.popTip = data.is_tan == 1;
					_downList.Add(item);
				}
				
				_downList.Sort(SortDownList);
				totalCount = _downList.Count;
				_downloadFinish = totalCount == 0;
			}
		}

        private bool CreateFile(string path, string fileName, byte[] bytes)
        {
            Stream sream = null;
            string FilePath = path + "/" + fileName;
            string dir = FilePath.Substring(0, FilePath.LastIndexOf("/"));
            bool ret = false;
            try
            {
                DirectoryInfo folder = new DirectoryInfo(dir);
	            if (!folder.Exists)
	            {
		            folder.Create();
	            }
	            FileInfo file = new FileInfo(FilePath);
                sream = new FileStream(file.FullName, FileMode.Create, FileAccess.Write);
                sream.Write(bytes, 0, bytes.Length);
                sream.Flush();
                ret = true;
            }
            catch (IOException)
            {
            }
            finally
            {
                if ( null != sream )
                {
                    sream.Close();
                    sream.Dispose();
                }
	            if (!Singleton<DownloadGiftView>.Instance.IsOpened)
	            {
		            needWait = true;
		            vp_Timer.In (waitTime, ResetWait);    
	            }
            }
            return ret;
        }

      


		public void StartDownload()
        {
            AutoDownLoad = true;
        }

		public void StopDownload()
		{
			AutoDownLoad = false;
			clickStop = true;
		}

		public bool GetDownloadFinish()
        {
            return _downloadFinish;
        }
		public bool IsDownloading()
		{
			if (!AutoDownLoad) 
			{
				return false;
			}
			return true;
		}

	}
}
