#pragma warning disable 1591

namespace Ralranor.App.Norravia.Droid {
  // Aapt version 13.2.1.111 generated this file from resource items declared in the project and its dependent projects
  public partial class Resource {
    public partial class Styleable {
      
      private Styleable() {
      }
    }
    
    public partial class Xml {
      // aapt resource value: 0x7f120000
      public const int file_paths = 2131886080;
      
      // aapt resource value: 0x7f120001
      public const int image_share_filepaths = 2131886081;
      
      // aapt resource value: 0x7f120002
      public const int network_security_config = 2131886082;
      
      // aapt resource value: 0x7f120003
      public const int xamarin_essentials_fileprovider_file_paths = 2131886083;
      
      static Xml() {
        global::Android.Runtime.ResourceIdManager.UpdateIdValues();
      }
      
      private Xml() {
      }
    }
  }
}
