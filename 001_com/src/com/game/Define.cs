using System;
using System.Runtime;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace com.game
{
    public delegate void MapCallback(uint mapId);
}
