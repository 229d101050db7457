using System.Windows;

namespace GitSystem
{
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }

}
