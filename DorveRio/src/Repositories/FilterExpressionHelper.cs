using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DorveRio.Repositories
{
    public static class FilterExpressionHelper
    {
        /// <summary>
        /// Returns the predicate for a single value; returning null skips that value.
        /// </summary>
        public delegate Expression<Func<TObj, bool>> GetPredicateExpr<TObj, TValue>(TValue v);

        #region Or Subquery Expression
        /// <summary>
        /// Für jeden Wert in values wird über getPredicate ein Prädikat aufgebaut.
        /// Die Prädikate werden mit OR verknüpft und als Where-Klausel auf die Query angewendet.
        /// Entsteht kein Prädikat, ist das Resultat leer.
        /// </summary>
        /// <param name="query">Query, auf die sich das Prädikat in der Where-Klausel bezieht.</param>
        /// <param name="values">Die Werte, auf die man in der Abfrage vergleichen will.</param>
        /// <param name="getPredicate">Liefert zu einem Wert das Prädikat.</param>
        public static IQueryable<TObj> CreateOrFilter<TObj, TValue>(this IQueryable<TObj> query, IEnumerable<TValue> values, GetPredicateExpr<TObj, TValue> getPredicate)
        {
            Expression<Func<TObj, bool>> predicate = CreateOrExpression(values, getPredicate);
            if (predicate != null)
            {
                query = query.Where(predicate);
            }
            else
            {
                // An empty set of values yields no results rather than an unfiltered query.
                query = Enumerable.Empty<TObj>().AsQueryable();
            }

            return query;
        }

        public static Expression<Func<TObj, bool>> CreateOrExpression<TObj, TValue>(IEnumerable<TValue> values, GetPredicateExpr<TObj, TValue> getPredicate)
        {
            Expression predicate = null;
            foreach (TValue v in values)
            {
                Expression<Func<TObj, bool>> predicateExpr = getPredicate(v);
                if (predicateExpr != null)
                {
                    if (predicate != null)
                    {
                        // Only the bodies are combined, so each predicate still refers to its own
                        // lambda parameter until ReplaceParamenter rebinds them.
                        predicate = Expression.OrElse(predicateExpr.Body, predicate);
                    }
                    else
                    {
                        predicate = predicateExpr.Body;
                    }
                }
            }

            if (predicate != null)
            {
                // Without rebinding, the combined body refers to parameters that the new lambda
                // does not declare, and compiling or translating it fails.
                return ReplaceParamenter<TObj>(predicate);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Ersetzt die Parameter im Prädikat.
        /// Ohne diese Ersetzung sind die Parameter der OR-verknüpften Prädikate nicht gebunden.
        /// </summary>
        public static Expression<Func<TObj, bool>> ReplaceParamenter<TObj>(Expression predicate)
        {
            // A single shared parameter replaces every parameter found in the body, so the
            // predicates must each take only the one object parameter.
            var p = Expression.Parameter(typeof(TObj), "o");
            predicate = new ParameterReplacer(p).Visit(predicate);
            return Expression.Lambda<Func<TObj, bool>>(predicate, p);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression m_Parameter;

            public ParameterReplacer(ParameterExpression parameter)
            {
                m_Parameter = parameter;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Every parameter node is swapped, including any from nested lambdas inside the
                // predicates.
                return m_Parameter;
            }
        }

        #endregion


    }
}
