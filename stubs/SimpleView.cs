// Stand-in for the logo mask view (com.lt.simpleimage.SimpleView): prints what the player would see.
using System;
using android.app;

namespace com.lt.simpleimage {
    public class SimpleView {
        public SimpleView(Activity activity) { }
        public void Show(object window) { Console.WriteLine("[SimpleView] logo mask shown on " + window); }
        public void Hide(object window) { Console.WriteLine("[SimpleView] logo mask hidden"); }
    }
}
