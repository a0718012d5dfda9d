using System;
using System.Runtime;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace com.game.vo
{

    /// <summary>
    /// Declared again in this namespace with the same signature; it is a separate type from the one
    /// in com.game.module.test, and the two are not interchangeable.
    /// </summary>
    public delegate void DataUpateHandlerWithParam(object sender, int code, System.Object param);

    //数据相关
    public delegate void MeDataUpateHandler(object sender, int code);
}
