namespace MobileAppWebConfig.Properties {
    
    
    /// <summary>
    ///   یک کلاس منبع توانمند و باز گردانش بر پایه قدرت نوع از قبیل جستجو جهت جستجوی رشته های محلی تدارک دیده شده است.
    /// </summary>
    // این کلاس یک تولید شده کامل شده با ابزاری مانند ResGen یا ابزار بناکننده Visual Studio به طور خودکار می باشد از قبیل 
    // .Net StronglyTypedResourceBuilder. برای به دست آوردن اطلاعات بیشتر اینجا را ببینید.و برای بازسازی، پروندۀ .ResX خود را ویرایش نمایید
    // و یا عضویات خود را ویرایش و ResX را به نو بسازید.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   بازگرداندن نمونه ResourceManager ای که استفاده می گردد. 
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileAppWebConfig.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   بازگرداندن فرهنگ جاری CurrentCulture 
        ///   این صفت قدرت نوع، شیء منبع را بر روی فرهنگ رفتن شده عوض می کند تا مراجعه های ResX در کل پروژه قدرت باز گردانند.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap done {
            get {
                object obj = ResourceManager.GetObject("done", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
