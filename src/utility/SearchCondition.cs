/*
 * Builds equality clauses joined with AND for BaseDAL.FindByCondition.
 */
using System.Collections.Generic;

namespace NewMem.utility
{
    public enum OperateType
    {
        Equal
    }

    /// <summary>
    /// 查询条件,ConditionStr为交给FindByCondition的WHERE文本;值写成SQL字符串字面量,单引号加倍
    /// </summary>
    public class SearchCondition
    {
        private readonly List<string> conditions = new List<string>();

        public void AddCondition(string field, string value, OperateType operateType)
        {
            // Example: CompanyCode with value O'Brien gives CompanyCode = 'O''Brien'. Every clause
            // is written as an equality, whatever operateType is.
            conditions.Add(field + " = '" + value.Replace("'", "''") + "'");
        }

        public string ConditionStr
        {
            // With no conditions this is an empty string.
            get { return string.Join(" AND ", conditions); }
        }
    }
}
