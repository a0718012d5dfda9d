/*
 * Clones a template GameObject under a parent and keeps every clone in itemList. Add does this at
 * once; AddAsyn queues a task that Update creates later in batches. CreateItem handles both paths
 * and passes the new clone to the task's callback; the generic overloads first get or add
 * component T on it. GetPoolItem and GetPoolItemAsyn reuse clones by their index in itemList.
 * createCompleteCallBack runs once, when a batch leaves the queue empty.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ItemAsynCreater : MonoBehaviour
{
    #region 外部传入属性
    [SerializeField]
    private GameObject _parent;
    /// <summary>
    /// Falls back to this component's own GameObject when no parent is set, so clones then become
    /// its children.
    /// </summary>
    public GameObject parent
    {
        get
        {
            if (_parent == null)
            {
                return this.gameObject;
            }
            return _parent;
        }
        set { _parent = value; }
    }

    [SerializeField]
    private GameObject _itemTemplete;
    public GameObject itemTemplete
    {
        get { return _itemTemplete; }
        set
        {
            _itemTemplete = value;
            if (_itemTemplete != null)
            {
                _itemTemplete.SetActive(false);
            }
        }
    }

    //创建间隔帧数(默认为1)
    public int interval = 1;

    //每interval帧生成的对象数量(默认为1)
    public int asynCount = 1;

    //当前异步载入对象总数
    public List<GameObject> itemList = new List<GameObject>();

    /// <summary>
    /// Frame counter for the interval check in Update; it starts at 1, is reset to 1 after each
    /// batch and only advances while tasks are queued.
    /// </summary>
    private int frame = 1;

    #endregion

    //当前异步载入队列
    private Queue<AsynTaskData> itemQueue = new Queue<AsynTaskData>();

    
    public Action createCompleteCallBack;

    #region 初始化调用

    void Awake()
    {
    }

	/// <summary>
    /// 添加一条异步生成脚本项
    /// </summary>
    public virtual void AddAsyn<T>(Action<T> onComplete) where T:Component
    {
        AddAsyn((e) =>
        {
            onComplete(NGUITools.AddMissingComponent<T>(e));
        });
    }

    public virtual void AddAsyn<T>(Action<T, object> onComplete, object data = null) where T : Component
    {
        AddAsyn((e) =>
        {
            onComplete(NGUITools.AddMissingComponent<T>(e),data);
        });
    }

    /// <summary>
    /// Only enqueues; the clone is made by a later Update. Template and parent are read now, so
    /// changing them afterwards does not affect tasks already queued.
    /// </summary>
    protected void AddAsyn(Action<GameObject> onComplete)
    {
        AsynTaskData task = new AsynTaskData();
        
        task.itemTemplate = itemTemplete;
        task.parent = parent;
        task.createComplete = onComplete;
        itemQueue.Enqueue(task);

    }

    /// <summary>
    /// 添加一条即时生成组件类型
    /// </summary>
    public virtual T Add<T>() where T : Component
    {
        var go = this.Add(null);
        return NGUITools.AddMissingComponent<T>(go);
    }

    public virtual void Add<T>(Action<T> onComplete) where T : Component
    {
        Add((e) =>
        {
            onComplete(NGUITools.AddMissingComponent<T>(e));
        });
    }

    public virtual void Add<T>(Action<T, object> onComplete, object data = null) where T : Component
    {
        Add((e) =>
        {
            onComplete(NGUITools.AddMissingComponent<T>(e), data);
        });
    }

    /// <summary>
    /// Takes the same path as a dequeued task but synchronously, so the callback has run before the
    /// clone is returned.
    /// </summary>
    protected GameObject Add(Action<GameObject> onComplete)
    {
        AsynTaskData task = new AsynTaskData();

        task.itemTemplate = itemTemplete;
        task.parent = parent;
        task.createComplete = onComplete;
        
        return CreateItem(task);
    }

    /// <summary>
    /// 创建目标
    /// NOTE:创建新克隆的对象，并添加至当前管理列表中，调用外部回调函数
    /// </summary>
    protected GameObject CreateItem(AsynTaskData task)
    {
        if (task.parent == null)
        {
            task.parent = this.gameObject;
        }

        // AddChild instantiates the template under the parent; the clone is activated and added to
        // itemList before the callback runs, so the callback sees it active and counted.
        var template = NGUITools.AddChild(task.parent, task.itemTemplate);
        template.SetActive(true);
        itemList.Add(template);

        if (task.createComplete != null)
        {
            task.createComplete(template);
            task.createComplete = null;
        }
        return template;
    }

    /// <summary>
    /// 异步容器，每interval帧创建asynCount个物体
    /// </summary>
    void Update()
    {
        if (itemQueue.Count ==0)
        {
            return;
        }
        // With interval 3, frames 1 and 2 create nothing, and on frame 3 a batch is made and frame
        // returns to 1, so there is one batch every third frame.
        if ((frame % interval) != 0)
        {
            frame++;
            return;
        }
                        
        frame = 1;

        // 一次创建 asynCount
        for (int i = Math.Min(asynCount, itemQueue.Count); --i > -1; )
        {
            var task = itemQueue.Dequeue();
            CreateItem(task);
        }

        // Fires only when this batch empties the queue, then is cleared, so it must be set again
        // for the next load.
        if (createCompleteCallBack != null && itemQueue.Count == 0)
        {
            createCompleteCallBack();
            createCompleteCallBack = null;
        }
    }

    /// <summary>
    /// 设置创建组件列表是否显示
    /// </summary>
    public void SetItemListActive(bool active)
    {
        foreach(var go in itemList)
        {
            go.SetActive(active);
        }
    }

    /// <summary>
    /// 获取指定下标的组件，不存在创建，并激活
    /// </summary>
    public T GetPoolItem<T>(int index) where T : Component
    {
        T item;
        // An index inside itemList reuses that clone; any larger index adds one item at the end,
        // so with two items index 10 yields the new clone at index 2.
        if (itemList.Count > index)
        {
            item = itemList[index].GetComponent<T>();
        }
        else
        {
            item = this.Add<T>();
        }
        item.gameObject.SetActive(true);
        return item;
    }
    public void GetPoolItemAsyn<T>(int index, Action<T> onComplete) where T : Component
    {
        if (itemList.Count > index)
        {
            var item = itemList[index].GetComponent<T>();
            item.gameObject.SetActive(true);
            onComplete(item);
        }
        else
        {
            // Past the end, onComplete runs on a later frame from Update instead of before this
            // method returns.
            this.AddAsyn<T>((e) =>
                {
                    e.gameObject.SetActive(true);
                    onComplete(e);
                });
        }
    }
    #endregion

    #region Grid

    private bool hasInitGrid = false;

    private UIGrid _grid;

    /// <summary>
    /// 获取Grid
    /// </summary>
    public UIGrid grid
    {
        get
        {
            // The flag caches the lookup, including a null result, so GetComponent runs only once.
            if (!hasInitGrid)
            {
                _grid = this.GetComponent<UIGrid>();
                hasInitGrid = true;
            }
            return _grid;
        }
    }

    /// <summary>
    /// 对列表Grid进行重置
    /// </summary>
    public void Reposition()
    {
        if (grid != null)
        {
            grid.Reposition();
        }
    }
    #endregion
}

public class AsynTaskData
{
    /// <summary>
    /// 父对象
    /// </summary>
    public GameObject parent;
    /// <summary>
    /// 新对象模板
    /// </summary>
    public GameObject itemTemplate;
    /// <summary>
    /// 创建完成回调
    /// </summary>
    public Action<GameObject> createComplete;

}
