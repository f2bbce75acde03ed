using System;
using System.Linq.Expressions;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class CSharpHelper
    {
        /// <summary>
        /// 式で指定したメンバーの名前を取得する (例: () => vm.Text は "Text")
        /// The lambda is only inspected, never compiled or run, so the object it names may be null.
        /// </summary>
        public static string GetName<T>(Expression<Func<T>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException(nameof(expression));
            }

            var body = expression.Body;
            // A value-type member read as another type is wrapped in a conversion.
            var unary = body as UnaryExpression;
            if (unary != null && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression must name a field or property, e.g. () => item.Text.", nameof(expression));
            }

            return member.Member.Name;
        }
    }
}
