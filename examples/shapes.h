__attribute__((objc_root_class))
@interface Root
@end
@interface Shape : Root
@property (nonatomic, getter=isVisible) int visible;
- (void)moveToX:(int)x y:(int)y __attribute__((availability(macos,introduced=10.9,deprecated=10.12,message="use move")));
@end
