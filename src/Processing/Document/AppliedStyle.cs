/*
 * Resolves the effective style of an element by looking beyond its own ElementStyle. It first
 * follows a chain of template styles. For text-related values it then also climbs to the styles of
 * enclosing containers. Scalar values are read through a property path taken from a lambda and
 * fetched by reflection, and a value equal to the given default counts as not set, so the search
 * moves on. Border, padding and margin use their own IsSet or IsEmpty flags instead and only
 * follow templates. The resolved font style can also be turned into a space-separated list of
 * words.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace CALRIBEX.LANVARO.Processing.Document
{
    public class AppliedStyle
    {
        /// <summary>
        /// Every lookup starts from this style and, where allowed, falls back to its templates and
        /// parents.
        /// </summary>
        private ElementStyle _owner;

        public Document Document
        {
            get
            {
                return _owner.Document;
            }
        }
        public AppliedStyle(ElementStyle owner)
        {
            
            _owner = owner;
        }
        #region borders
        public BorderStyle Border
        {
            get
            {
                var currentStyle = _owner;
                // Walks the template chain until it reaches a style with at least one border side
                // explicitly set, or the last template. That style's border is returned even if
                // nothing was set there. Because None() counts as set, it stops inheritance too.
                while(currentStyle.TemplateStyle != null && currentStyle.Border.IsSet == false)
                {
                    currentStyle = currentStyle.TemplateStyle;
                }
                if (currentStyle != null) return currentStyle.Border;
                return _owner.Border;
            }
        }
        #endregion

        #region Padding
        public MarginStyle Padding
        {
            get
            {
                var currentStyle = _owner;
                // Same walk as Border but based on IsEmpty: the first template with any non-empty
                // side wins. If none has one, the owner's own empty padding is returned.
                while (currentStyle.TemplateStyle != null && currentStyle.Padding.IsEmpty == true)
                {
                    currentStyle = currentStyle.TemplateStyle;
                }
                if (currentStyle != null && !currentStyle.Padding.IsEmpty) return currentStyle.Padding;
                return _owner.Padding;
            }
        }
        #endregion

        #region Margin
        public MarginStyle Margin
        {
            get
            {
                var currentStyle = _owner;
                // Like Padding: any single non-empty side makes a style's whole margin win over
                // its templates.
                while (currentStyle.TemplateStyle != null && currentStyle.Margin.IsEmpty == true)
                {
                    currentStyle = currentStyle.TemplateStyle;
                }
                if (currentStyle != null && !currentStyle.Margin.IsEmpty) return currentStyle.Margin;
                return _owner.Margin;
            }
        }
        #endregion

        public PageBreakInside PageBreakInside
        {
            get
            {
                // Looks only at templates, not enclosing containers; Auto is the value treated as
                // unset.
                return GetValueOrTemplated(i => i.PageBreakInside, PageBreakInside.Auto);
            }
        }
        #region FontColor

        public string FontColor
        {
            get
            {
                // Falls back to black both when no style in either chain sets a colour and when an
                // empty string is set.
                var value = GetValueOrInherited(i => i.Font.Color, null);
                if (string.IsNullOrEmpty(value)) return "#000000";
                return value;
            }
        }
        #endregion

        #region Font Size
        public float FontSize
        {
            get
            {
                // -1 marks an unset size, so a result of -1 means no style in either chain gave
                // one.
                return GetValueOrInherited(i => i.Font.Size, -1);
            }
        }
        #endregion

        #region FontStyle
        public FontStyle FontStyle
        {
            get
            {
                return GetValueOrInherited(i => i.Font.Style, FontStyle.Undefined);
            }
        }
        
        #endregion

        #region LineHeight
        public float LineHeight
        {
            get
            {
                return GetValueOrInherited(i => i.Font.LineHeight, -1f);
            }
        }
        #endregion
        #region FontFamily
        public string FontFamily
        {
            get
            {
                return GetValueOrInherited(i => i.Font.Family, null);
            }
        }
        #endregion
        #region Alignment
        public HorizontalAlign HorizontalAlign
        {
            get
            {
                return GetValueOrInherited(i => i.HorizontalAlign, HorizontalAlign.Unspecified);
            }
        }
        public VerticalAlign VerticalAlign
        {
            get
            {
                return GetValueOrInherited(i => i.VerticalAlign, VerticalAlign.Unspecified);
            }
        }
        #endregion
        #region BackgroundColor

        public string BackgroundColor
        {
            get
            {
                return GetValueOrTemplated(i => i.BackgroundColor, null);
            }
        }
        #endregion
        #region Dimensions 
        public Size Height
        {
            get
            {
                return GetValueOrTemplated(i => i.Height, Size.Empty);
            }
        }
        public Size Width
        {
            get
            {
                return GetValueOrTemplated(i => i.Width, Size.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Search order is the owner's own value, then its template chain, then each ancestor from
        /// ParentStyle upward. For ancestors only their own value is read, not their templates.
        /// Example for FontSize with default -1: owner -1, its template -1, parent style 14 gives
        /// 14. A value set to exactly the default is skipped like an unset one.
        /// </summary>
        private TResponse GetValueOrInherited<TResponse>(Expression<Func<ElementStyle,TResponse>> expression, TResponse defaultValue)
        {
            TResponse responseValue = GetValue(_owner,expression);
            if(!object.Equals(responseValue,defaultValue))
            {
                return responseValue;
            }
            responseValue = GetValueOrTemplated(expression, defaultValue);
            if (!object.Equals(responseValue, defaultValue))
            {
                return responseValue;
            }

            var parentStyle = _owner.ParentStyle;
            while(parentStyle != null)
            {
                responseValue = GetValue(parentStyle,expression);
                if (!object.Equals(responseValue, defaultValue))
                {
                    return responseValue;
                }
                parentStyle = parentStyle.ParentStyle;
            }
            
            return defaultValue;
        }
        /// <summary>
        /// Checks the owner, then follows TemplateStyle links one by one. The first value that
        /// differs from the default wins; otherwise the default is returned.
        /// </summary>
        private TResponse GetValueOrTemplated<TResponse>(Expression<Func<ElementStyle, TResponse>> expression, TResponse defaultValue)
        {
            TResponse responseValue = GetValue(_owner, expression);
            if (!object.Equals(responseValue, defaultValue))
            {
                return responseValue;
            }

            var templateStyle = _owner.TemplateStyle;
            while(templateStyle != null)
            {
                responseValue = GetValue(templateStyle, expression);
                if (!object.Equals(responseValue, defaultValue))
                {
                    return responseValue;
                }
                templateStyle = templateStyle.TemplateStyle;
            }
            return defaultValue;
        }

        private TResponse GetValue<TResponse>(Expression<Func<ElementStyle,TResponse>> expression)
        {
            return GetValue(_owner, expression);
        }

        /// <summary>
        /// Turns the lambda into a dotted path and follows it by reflection from the given style.
        /// For i =&gt; i.Font.Size the path is Font.Size, so it reads Font and then Size on that
        /// object. A null at any step stops the walk and yields default(TResponse). A segment that
        /// is not a public property makes GetProperty return null, and the GetValue call then
        /// throws.
        /// </summary>
        private static TResponse GetValue<TResponse>(ElementStyle item,Expression<Func<ElementStyle, TResponse>> expression)
        {
            string path = GetPath(expression);
            var paths = path.Split('.');
            object currentValue = item;
            foreach (var n in paths)
            {
                currentValue = currentValue.GetType().GetProperty(n).GetValue(currentValue);
                if (currentValue == null) break;
            }
            if (currentValue == null) return default(TResponse);
            return (TResponse)currentValue;
        }

        /// <summary>
        /// Unwraps a conversion node, such as one wrapped around a boxed value-type member, and
        /// descends into a lambda's body. For a member access it drops the text up to the first
        /// dot: i.Font.Color becomes Font.Color. Any other expression shape, such as a method call,
        /// throws.
        /// </summary>
        private static string GetPath(Expression expr)
        {

            if (expr is UnaryExpression)
                expr = ((UnaryExpression)expr).Operand;
            if (expr is MemberExpression || expr is ParameterExpression)
            {
                var s = expr.ToString();
                int p = s.IndexOf('.');
                return s.Substring(p + 1);

            }
            if (expr is LambdaExpression)
                return GetPath(((LambdaExpression)expr).Body);

            throw new Exception("This expression cannot be evaluated. Cannot determine property location.");
        }

        /// <summary>
        /// Joins with a single space, or starts fresh when nothing has been added yet.
        /// </summary>
        private string AddFontStyleString(string current, string newValue)
        {
            if (string.IsNullOrEmpty(current)) return newValue;
            return current + " " + newValue;
        }
        /// <summary>
        /// Lists the resolved FontStyle flags in a fixed order: bold, italic, underline, strike.
        /// Bold plus Italic gives "bold italic". Returns null when the style is Undefined or none
        /// of the four flags is present.
        /// </summary>
        internal string GetFontStyleString()
        {
            var style = FontStyle;

            if (style != FontStyle.Undefined)
            {
                string response = null;
                if ((style & FontStyle.Bold) == FontStyle.Bold)
                {
                    response = AddFontStyleString(response, "bold");
                }
                if ((style & FontStyle.Italic) == FontStyle.Italic)
                {
                    response = AddFontStyleString(response, "italic");
                }
                if ((style & FontStyle.Underline) == FontStyle.Underline)
                {
                    response = AddFontStyleString(response, "underline");
                }
                if ((style & FontStyle.Strike) == FontStyle.Strike)
                {
                    response = AddFontStyleString(response, "strike");
                }
                return response;
            }
            else
            {
                return null;
            }

        }
    }
}
