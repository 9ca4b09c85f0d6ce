/*
 * Walks WPF element trees upward to find an ancestor of a given type, and downward to find a
 * descendant of a given type. The upward search calls GetParentObject one step at a time. That
 * method checks the content-element parent, then the logical parent, then the visual parent. The
 * downward search scans visual children depth first. Both searches swallow exceptions and return
 * null.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WpfCollectionSelectors.Support
{
    public static class VisualHierarchyHelpers
    {
        /// <summary>
        /// Searching starts at the child's parent, so the child itself is never returned. Recursion
        /// stops at the first ancestor of type T, or returns null once no parent is found.
        /// </summary>
        public static T TryFindParent<T>(this DependencyObject child)
            where T : DependencyObject
        {
            // If the plain lookup gives null, a second lookup is tried with template-parent
            // matching enabled.
            DependencyObject parentObject = child.GetParentObject() ?? child.GetParentObject( true );

            if( parentObject == null )
                return null;
            
            if( parentObject is T asExpectedType )
                return asExpectedType;

            return parentObject.TryFindParent<T>();
        }

        public static DependencyObject GetParentObject( this DependencyObject child, bool matchTemplateParent = false )
        {
            if( child == null )
                return null;

            try
            {
                // Content elements are not Visuals, so they need ContentOperations or the
                // FrameworkContentElement Parent rather than VisualTreeHelper.
                if( child is ContentElement contentElement )
                    return ContentOperations.GetParent( contentElement ) ?? ( contentElement as FrameworkContentElement )?.Parent;

                if( child is FrameworkElement frameworkElement )
                {
                    DependencyObject parentObject = frameworkElement.Parent;
                    // A non-null logical parent wins. Otherwise the visual parent is used below.
                    if( parentObject != null )
                        return parentObject;
                }

                Type childType = child.GetType();
                if( childType.IsSubclassOf( typeof( Visual ) ) || childType.IsSubclassOf( typeof( Visual3D ) ) )
                    return VisualTreeHelper.GetParent( child );

                if( matchTemplateParent && child is FrameworkElement element && element.TemplatedParent != null ) 
                    return element.TemplatedParent;
            }
            catch {}
            
            return null;
        }

        /// <summary>
        /// Children are visited in index order, and each subtree is searched fully before the next
        /// sibling. The first match found is returned.
        /// </summary>
        public static T TryFindChild<T>( this DependencyObject parent, string childName = null, bool matchSelf = false )
            where T : DependencyObject
        {
            if( parent == null )
                return null;

            T foundChild = null;

            try
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount( parent );
                for( int i = 0; i < childrenCount; i++ )
                {
                    DependencyObject child = VisualTreeHelper.GetChild( parent, i );

                    // A child that is not a T is searched recursively. A T child whose Name does
                    // not match is skipped without searching beneath it.
                    if( !( child is T asExpectedType ) )
                    {
                        foundChild = child.TryFindChild<T>( childName, matchSelf );
                        if( foundChild != null )
                            break;

                        continue;
                    }

                    if( !string.IsNullOrEmpty( childName ) )
                    {
                        if( !( child is FrameworkElement frameworkElement ) || frameworkElement.Name != childName )
                            continue;

                        foundChild = (T)child;
                    }
                    else
                        foundChild = (T)child;

                    break;
                }
            }
            catch {} // just being cautious

            // The parent is returned only when no descendant matched.
            if( foundChild == null && matchSelf && parent is T AsT )
                foundChild = AsT;

            return foundChild;
        }
    }
}
