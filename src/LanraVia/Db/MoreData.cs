/*
 * Optional extras for a record: curve data, its diagram settings and a details delegate, each null
 * until set, so readers must null-check them.
 */
using LanraVia.Xy;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
    public class MoreData
    {
        public List<CurveData> XYData { get; set; } = null;
        public DiagranSettings XYSettings { get; set; } = null;

        public Func<Object,Object> DetailsMoreDataFunc { get; set; } = null;

    }
}
